/*
 * Extends AssetPath with a scheme, a host and an owning GameObject to form a full asset address.
 * Factory methods pick the scheme for a given path. Parse reads an address back from a string
 * through System.Uri and the scheme helper. AsText writes the scheme text, the host and the path
 * in that order, with nothing placed between them.
 */
using System;
using System.Text;
using UnityEngine;

namespace PrideRen.ResourceSystem
{
    public class AssetUri : AssetPath
    {
        #region Public

        #region Constructors
        /// <summary>
        /// Copies the three path parts out of uri, which must not be null. Later changes to uri's
        /// properties do not reach this object.
        /// </summary>
        public AssetUri(AssetPath uri, AssetUriScheme scheme = AssetUriScheme.None, string host = null)
            : base(uri.Directory, uri.FileName, uri.Extension)
        {
            Host = host;
            Scheme = scheme;
        }
        #endregion

        #region Public static methods
        public static AssetUri StreamingAssets(AssetPath assetPath)
        {
            // Host is set to the streaming assets folder, with the '/' that the relative path
            // follows. The other factories leave it null.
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
        /// The scheme name plus "://" is matched against the helper's table, so an unrecognised
        /// scheme gives AssetUriScheme.None instead of failing. The path is percent-decoded before
        /// it is split. System.Uri throws for a string that is not an absolute URI.
        /// </summary>
        public static AssetUri Parse(string assetUri)
        {
            Uri unityUri = new Uri(assetUri);
            AssetPath assetPath = AssetPath.Parse(Uri.UnescapeDataString(unityUri.AbsolutePath));

            return new AssetUri(assetPath, AssetUriSchemeHepler.AssetUriSchemeFromString(unityUri.Scheme + Uri.SchemeDelimiter), unityUri.Host);
        }
        #endregion

        #region Public properies
        public AssetUriScheme Scheme { get; set; }
        public string Host { get; set; }

        public GameObject Owner { get; set; }
        #endregion

        #region Public methods
        /// <summary>
        /// The scheme text comes from the helper and is empty for None. The host is appended as it
        /// stands, so it must carry any separator itself, as the StreamingAssets host does.
        /// </summary>
        public string AsText(bool tryScheme = true, bool tryHost = true, bool tryDirectory = true, bool tryFile = true, bool tryExtension = true)
        {
            string uri = base.AsText(tryDirectory,tryFile, tryExtension);
            var sb = new StringBuilder();
            if (tryScheme)
            {
                string schemeUri = AssetUriSchemeHepler.AssetUriSchemeToString(Scheme);
                sb.Append(schemeUri);
            }
            if (tryHost)
            {
                sb.Append(Host);
            }
            sb.Append(uri);

            return sb.ToString();
        }
        #endregion
        #endregion

        #region Protected
        /// <summary>
        /// An owner, a host or any scheme other than None makes the address non-empty, even when it
        /// has no path parts.
        /// </summary>
        public override bool IsEmpty()
        {
            if (Owner != null) return false;
            if (!string.IsNullOrEmpty(Host)) return false;
            if (Scheme != AssetUriScheme.None) return false;

            return base.IsEmpty();
        }
        #endregion
    }
}
