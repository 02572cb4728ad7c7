/*
 * Converts an AssetBundleManifest to bytes and back again.
 */
using UnityEngine;

namespace PrideRen.ResourceSystem {
    public interface IManifestSerializer {
        byte[] Serialize( AssetBundleManifest manifest );
        AssetBundleManifest Deserialize( byte[] data );
    }
}
