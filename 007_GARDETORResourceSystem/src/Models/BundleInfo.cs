using System;
using System.Collections.Generic;

namespace GARDETOR.ResourceSystem.Models
{
    /// <summary>
    /// A bundle in the manifest: its name, version (ux), file size and the names of the assets it
    /// holds.
    /// </summary>
    [Serializable]
    public class BundleInfo
    {
        public string Name { get; set; }
        public uint Ux { get; set; }
        public long Size { get; set; }
        public List<string> AssetInfos { get; set; }
        public Dictionary<string, string> CustomInfo { get; set; }

        public BundleInfo()
        {
            AssetInfos = new List<string>();
            CustomInfo = new Dictionary<string, string>();
        }
    }
}
