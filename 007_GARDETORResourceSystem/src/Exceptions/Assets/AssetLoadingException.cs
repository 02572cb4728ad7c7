/*
 * Exception for a failed asset load that keeps the asset name, with an optional message and inner
 * exception.
 */
using System;

namespace GARDETOR.ResourceSystem.Exceptions.Assets
{
    public class AssetLoadingException : Exception
    {
        public readonly string AssetName;
        
        /// <summary>
        /// Without a message, the base Exception supplies its default one.
        /// </summary>
        public AssetLoadingException(string assetName)
        {
            this.AssetName = assetName;
        }

        public AssetLoadingException(string assetName, string message) : base(message)
        {
            this.AssetName = assetName;
        }

        public AssetLoadingException(string assetName, string message, Exception inner) : base(message, inner)
        {
            this.AssetName = assetName;
        }
    }
}
