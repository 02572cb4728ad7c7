using System;

namespace PrideRen.ResourceSystem
{
    /// <summary>
    /// The manifest's bundle entry as this generation sees it: the same record, plus the address to
    /// download the bundle from.
    /// </summary>
    [Serializable]
    public class BundleInfo : GARDETOR.ResourceSystem.Models.BundleInfo
    {
        public string Uri { get; set; }
    }
}
