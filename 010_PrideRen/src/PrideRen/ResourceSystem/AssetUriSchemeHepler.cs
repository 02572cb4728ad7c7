/*
 * Maps AssetUriScheme values to their URI prefix strings and back. One list of pairs is the single
 * source for both directions. Each direction gets its own dictionary, built from that list the
 * first time it is read. Enum values missing from the list map to string.Empty, and unknown
 * strings map to None.
 */
using System.Collections.Generic;

namespace PrideRen.ResourceSystem
{
    internal class AssetUriSchemeHepler
    {
        /// <summary>
        /// Each prefix includes "://", so strings passed to AssetUriSchemeFromString must include
        /// it too, as AssetUri.Parse does.
        /// </summary>
        public const string SchemeEmbededResources = "resources://";
        public const string SchemeAssetStreamResources = "stream://";
        public const string SchemeEditorAssetDatabaseResources = "editorassets://";
        public const string SchemeResourceStorageResources = "manifest://";
        public const string SchemeExternalResources = "external://";



        /// <summary>
        /// Both lookup dictionaries are built from this list, so adding a scheme needs only a new
        /// pair here. A repeated enum value or prefix would make the dictionary build throw on Add.
        /// </summary>
        private static readonly List<KeyValuePair<AssetUriScheme, string>> _enumValuePairs = new List<KeyValuePair<AssetUriScheme, string>>()
        {
            new KeyValuePair<AssetUriScheme, string>(AssetUriScheme.AssetStreamResources, SchemeAssetStreamResources),  
            new KeyValuePair<AssetUriScheme, string>(AssetUriScheme.EmbeddedResources, SchemeEmbededResources),  
            new KeyValuePair<AssetUriScheme, string>(AssetUriScheme.EditorAseetDatabaseResource, SchemeEditorAssetDatabaseResources), 
            new KeyValuePair<AssetUriScheme, string>(AssetUriScheme.ResourceStorageResources, SchemeResourceStorageResources),
            new KeyValuePair<AssetUriScheme,string>(AssetUriScheme.ExternalResources,SchemeExternalResources),
        };
        private static Dictionary<AssetUriScheme, string> _schemeByEnum;
        private static Dictionary<string, AssetUriScheme> _enumByScheme;

        #region Public
        /// <summary>
        /// None has no pair, so it yields an empty string and AsText then writes no scheme.
        /// </summary>
        public static string AssetUriSchemeToString(AssetUriScheme scheme)
        {
            if (SchemeByEnum.ContainsKey(scheme))
            {
                return SchemeByEnum[scheme];
            }
            return string.Empty;

        }

        public static AssetUriScheme AssetUriSchemeFromString(string scheme)
        {
            if (EnumByScheme.ContainsKey(scheme))
            {
                return EnumByScheme[scheme];
            }
            return AssetUriScheme.None;
        }
        #endregion


        #region Private
        /// <summary>
        /// Built on first access and reused afterwards.
        /// </summary>
        private static Dictionary<AssetUriScheme, string> SchemeByEnum
        {
            get
            {
                if (_schemeByEnum == null)
                {
                    _schemeByEnum = new Dictionary<AssetUriScheme, string>(_enumValuePairs.Count);
                    foreach (KeyValuePair<AssetUriScheme, string> keyValuePair in _enumValuePairs)
                    {
                        _schemeByEnum.Add(keyValuePair.Key, keyValuePair.Value);
                    }
                }
                return _schemeByEnum;
            }
        }
        private static Dictionary<string, AssetUriScheme> EnumByScheme
        {
            get
            {
                if (_enumByScheme == null)
                {
                    _enumByScheme = new Dictionary<string, AssetUriScheme>(_enumValuePairs.Count);
                    foreach (KeyValuePair<AssetUriScheme, string> keyValuePair in _enumValuePairs)
                    {
                        _enumByScheme.Add(keyValuePair.Value, keyValuePair.Key);
                    }
                }
                return _enumByScheme;
            }
        }
        #endregion
    }
}
