using System;
using System.Globalization;

namespace PrideRen.Net
{
    /// <summary>
    /// Where a server listens, read from the "host:port" or URL text that sign-in returns.
    /// </summary>
    public class ConnectionInfo
    {
        public string Host;
        public int Port;

        /// <summary>
        /// "host:port"; the port follows the last colon, so a bracketed IPv6 host keeps its colons.
        /// </summary>
        public static ConnectionInfo ParseSocketInfo(string info)
        {
            int colon = info.LastIndexOf(':');
            return new ConnectionInfo
            {
                Host = info.Substring(0, colon).Trim('[', ']'),
                Port = int.Parse(info.Substring(colon + 1), CultureInfo.InvariantCulture),
            };
        }

        /// <summary>
        /// An absolute URL (its scheme gives the default port) or "host:port".
        /// </summary>
        public static ConnectionInfo ParseHttpInfo(string info)
        {
            Uri uri;
            if (Uri.TryCreate(info, UriKind.Absolute, out uri) && uri.Scheme.StartsWith("http", StringComparison.Ordinal))
            {
                return new ConnectionInfo { Host = uri.Host.Trim('[', ']'), Port = uri.Port };
            }
            return ParseSocketInfo(info);
        }

        public override string ToString()
        {
            return Host + ":" + Port;
        }
    }
}
