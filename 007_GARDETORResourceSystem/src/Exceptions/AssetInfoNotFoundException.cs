/*
 * Exception for an asset name that has no AssetInfo in the manifest. It keeps the name and puts it
 * in the message.
 */
using System;

namespace GARDETOR.ResourceSystem.Exceptions
{
    public class AssetInfoNotFoundException : Exception
    {
        public string AssetName { get; private set; }

        public AssetInfoNotFoundException(string assetName) : base(string.Format("AssetInfo '{0}' not found in Manifest", assetName))
        {
            this.AssetName = assetName;
        }
    }
}
