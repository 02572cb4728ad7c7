using System;
using System.Linq;
using GARDETOR.ResourceSystem.Infrastructure;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    /// <summary>
    /// A file's version (ux) travels in its address as the query parameter "ux=N", as bundle
    /// addresses carry it; the cache key is the address's path without host and query.
    /// </summary>
    public class FileCacheNameProvider : IFileCacheNameProvider
    {
        private const string UxParameter = "ux=";

        /// <summary>
        /// "http://host/data/a.bin?ux=3" gives "data/a.bin"; a name that is no URL keeps all but its ux.
        /// </summary>
        public string GetFileCacheKey(string url)
        {
            string path = GetPathWithoutUx(url);
            Uri uri;
            if (Uri.TryCreate(path, UriKind.Absolute, out uri) && !uri.IsFile)
            {
                return Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/'));
            }
            return path;
        }

        public string CompleteWithUx(string key, uint ux)
        {
            string path = GetPathWithoutUx(key);
            return path + (path.Contains('?') ? "&" : "?") + UxParameter + ux;
        }

        public uint GetUx(string path, uint defaultValue = 1)
        {
            int query = path.IndexOf('?');
            if (query >= 0)
            {
                foreach (string parameter in path.Substring(query + 1).Split('&'))
                {
                    uint ux;
                    if (parameter.StartsWith(UxParameter, StringComparison.Ordinal) && uint.TryParse(parameter.Substring(UxParameter.Length), out ux))
                    {
                        return ux;
                    }
                }
            }
            return defaultValue;
        }

        public string GetPathWithoutUx(string path)
        {
            int query = path.IndexOf('?');
            if (query < 0)
            {
                return path;
            }
            string rest = string.Join("&", path.Substring(query + 1).Split('&').Where(p => !p.StartsWith(UxParameter, StringComparison.Ordinal)));
            return rest.Length == 0 ? path.Substring(0, query) : path.Substring(0, query + 1) + rest;
        }
    }
}
