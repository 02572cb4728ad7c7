/*
 * Request that yields an AssetBundle for one BundleInfo and takes the bundle's name as its own.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.Models;
using UnityEngine;

namespace GARDETOR.ResourceSystem.AsyncRequests
{
    public class BundleRequest : AsyncRequest<AssetBundle>
    {
        public BundleInfo Info { get; private set; }
        /// <summary>
        /// Has a public setter, so callers can change it after construction.
        /// </summary>
        public bool LoadToMemory { get; set; }

        internal BundleRequest(BundleInfo info, bool loadToMemory)
        {
            this.Info = info;
            this.LoadToMemory = loadToMemory;
            this.Name = this.Info.Name;
        }
    }
}
