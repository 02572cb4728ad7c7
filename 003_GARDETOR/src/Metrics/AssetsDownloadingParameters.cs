/*
 * Value type describing one asset download, flattened by ToDictionary into four keyed entries for
 * the download metrics. Enum fields are sent as their member names, so renaming an enum member
 * changes the reported value.
 */
using System.Collections.Generic;

namespace Metrics
{
    public struct AssetsDownloadingParameters
    {
        public enum DownloadingType
        {
            hidden = 0,
            ondemand = 1
        }

        public enum AssetsType
        {
            first_download = 0,
            update_download = 1
        }

        public DownloadingType DownloadingTypeValue;
        /// <summary>
        /// Filled by the adapter with the bundle size cast to int.
        /// </summary>
        public int Size;
        public AssetsType AssetsTypeValue;
        public string ConnectionTypeValue;

        public const string Type_Key = "type";
        public const string Size_Key = "size";
        public const string AssetsType_Key = "assets_type";
        public const string Connection_Key = "connection";

        public Dictionary<string, object> ToDictionary()
        {
            // The collection initializer calls Add, so the four key constants must stay distinct
            // or construction throws.
            return new Dictionary<string, object>
            {
                { Type_Key, DownloadingTypeValue.ToString() },
                { Size_Key, Size },
                { AssetsType_Key, AssetsTypeValue.ToString() },
                { Connection_Key, ConnectionTypeValue }
            };
        }
    }
}
