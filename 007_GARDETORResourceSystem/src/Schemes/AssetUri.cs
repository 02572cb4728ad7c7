using UnityEngine;

namespace GARDETOR.ResourceSystem.Schemes
{
    public class AssetUri : AssetPath
    {
        public static AssetUri StreamingAssets(AssetPath assetPath)
        {
            // The host is the streaming assets folder with a trailing slash, which AsText needs
            // because it adds no separator between host and path.
            return new AssetUri(assetPath, AssetUriScheme.AssetStreamResources, Application.streamingAssetsPath + "/");
        }

        public static AssetUri EmbededResources(AssetPath assetPath)
        {
            return new AssetUri(assetPath, AssetUriScheme.EmbeddedResources);
        }

        public static AssetUri RecourceStorageResources(AssetPath assetPath)
        {
            return new AssetUri(assetPath, AssetUriScheme.ResourceStorageResources);
        }

        /// <summary>
        /// System.Uri throws on strings it cannot parse. An unrecognised scheme gives None.
        /// Directory, file and extension come from the URI's path, without scheme and host.
        /// </summary>
        public static AssetUri Parse(string assetUri)
        {
            var uri = new System.Uri(assetUri);

            AssetUri asset = new AssetUri(AssetPath.Parse(System.Uri.UnescapeDataString(uri.AbsolutePath)),
                AssetUriSchemeHepler.AssetUriSchemeFromString(uri.Scheme + System.Uri.SchemeDelimiter),
                uri.Host);

            return asset;
        }

        public AssetUriScheme Scheme { get; set; }
        public string Host { get; set; }
        public GameObject Owner { get; set; }

        /// <summary>
        /// The three path parts are copied from uri, so a null uri throws.
        /// </summary>
        public AssetUri(AssetPath uri, AssetUriScheme scheme = AssetUriScheme.None, string host = null)
            : base(uri.Directory, uri.FileName, uri.Extension)
        {
            Host = host;
            Scheme = scheme;
        }

        /// <summary>
        /// Empty only when there is no owner, no host and the scheme is None, and the base path
        /// parts are empty as well.
        /// </summary>
        public override bool IsEmpty()
        {
            if (Owner != null)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(Host))
            {
                return false;
            }

            if (Scheme != AssetUriScheme.None)
            {
                return false;
            }

            return base.IsEmpty();
        }

        /// <summary>
        /// The parts are concatenated with nothing in between, so the host must end with a
        /// separator or the directory must start with one. A scheme with no string, such as None,
        /// adds nothing.
        /// </summary>
        public string AsText(bool tryScheme = true, bool tryHost = true, bool tryDirectory = true, bool tryFile = true, bool tryExtension = true)
        {
            string assetPathAsText = base.AsText(tryDirectory, tryFile, tryExtension);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (tryScheme)
            {
                string assetUriScheme = AssetUriSchemeHepler.AssetUriSchemeToString(Scheme);
                sb.Append(assetUriScheme);
            }
            if (tryHost)
            {
                sb.Append(Host);
            }

            sb.Append(assetPathAsText);
            return sb.ToString();
        }
    }
}
