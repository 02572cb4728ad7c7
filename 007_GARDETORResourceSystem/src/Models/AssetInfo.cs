using System;
using System.Collections.Generic;

namespace GARDETOR.ResourceSystem.Models
{
    /// <summary>
    /// An asset in the manifest: its name, game type tag and the assets it depends on.
    /// </summary>
    [Serializable]
    public class AssetInfo
    {
        public string Name { get; set; }
        public string GameAssetTypeTag { get; set; }
        public List<string> Dependencies { get; set; }
        public Dictionary<string, string> CustomInfo { get; set; }

        public AssetInfo()
        {
            Dependencies = new List<string>();
            CustomInfo = new Dictionary<string, string>();
        }
    }
}
