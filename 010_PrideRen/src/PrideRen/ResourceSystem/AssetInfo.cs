using System;

namespace PrideRen.ResourceSystem
{
    /// <summary>
    /// The manifest's asset entry as this generation sees it.
    /// </summary>
    [Serializable]
    public class AssetInfo : GARDETOR.ResourceSystem.Models.AssetInfo
    {
    }
}
