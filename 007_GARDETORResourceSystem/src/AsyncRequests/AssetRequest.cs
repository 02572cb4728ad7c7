/*
 * Request that yields an asset of type T. It is identified either by a bare name or by
 * AssetRequestArgs, whose AssetInfo supplies both the request Name and AssetName.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.Models;
using UnityEngine;

namespace GARDETOR.ResourceSystem.AsyncRequests
{
    public class AssetRequest<T> : AsyncRequest<T>
    {
        public AssetRequestArgs Args { get; private set; }

        public string AssetName { get; private set; }

        /// <summary>
        /// Name-only form: Args stays null and Name is not set here.
        /// </summary>
        internal AssetRequest(string assetName)
        {
            this.AssetName = assetName;
        }

        internal AssetRequest(AssetRequestArgs assetArgs)
        {
            this.Args = assetArgs;

            if (Args != null && Args.AssetInfo != null)
            {
                this.Name = Args.AssetInfo.Name;
            }
            else
            {
                this.Name = "Unkown Asset Name";
            }

            this.AssetName = this.Name;
        }
    }
}
