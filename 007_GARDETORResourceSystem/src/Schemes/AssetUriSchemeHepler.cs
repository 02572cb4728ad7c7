using System.Collections.Generic;

namespace GARDETOR.ResourceSystem.Schemes
{
    internal class AssetUriSchemeHepler
    {
        /// <summary>
        /// Each prefix includes the "://" delimiter, and lookups compare it exactly.
        /// </summary>
        public const string SchemeEmbededResources = "resources://";
        public const string SchemeAssetStreamResources = "stream://";
        public const string SchemeEditorAssetDatabaseResources = "editorassets://";
        public const string SchemeResourceStorageResources = "manifest://";
        public const string SchemeExternalResources = "external://";

        /// <summary>
        /// The only source for both directions. A duplicate enum value or prefix would make the
        /// dictionary Add throw on first use.
        /// </summary>
        private static List<KeyValuePair<AssetUriScheme, string>> _enumValuePairs = new List<KeyValuePair<AssetUriScheme, string>>()
        {
            new KeyValuePair<AssetUriScheme, string>(AssetUriScheme.AssetStreamResources, SchemeAssetStreamResources),
            new KeyValuePair<AssetUriScheme, string>(AssetUriScheme.EmbeddedResources, SchemeEmbededResources),
            new KeyValuePair<AssetUriScheme, string>(AssetUriScheme.EditorAseetDatabaseResource, SchemeEditorAssetDatabaseResources),
            new KeyValuePair<AssetUriScheme, string>(AssetUriScheme.ResourceStorageResources, SchemeResourceStorageResources),
            new KeyValuePair<AssetUriScheme, string>(AssetUriScheme.ExternalResources, SchemeExternalResources),
        };

        private static Dictionary<AssetUriScheme, string> _schemeByEnum;
        private static Dictionary<AssetUriScheme, string> SchemeByEnum
        {
            get
            {
                if (_schemeByEnum == null)
                {
                    _schemeByEnum = new Dictionary<AssetUriScheme, string>(_enumValuePairs.Count);
                    foreach (var x in _enumValuePairs)
                    {
                        _schemeByEnum.Add(x.Key, x.Value);
                    }
                }

                return _schemeByEnum;
            }
        }

        private static Dictionary<string, AssetUriScheme> _enumByScheme;
        private static Dictionary<string, AssetUriScheme> EnumByScheme
        {
            get
            {
                if (_enumByScheme == null)
                {
                    _enumByScheme = new Dictionary<string, AssetUriScheme>(_enumValuePairs.Count);
                    foreach (var x in _enumValuePairs)
                    {
                        _enumByScheme.Add(x.Value, x.Key);
                    }
                }

                return _enumByScheme;
            }
        }

        /// <summary>
        /// Returns the empty string for values absent from the list, None among them.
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
    }
}
