/*
 * Writes an AssetBundleManifest into a hand-made binary layout and reads it back, implementing
 * IManifestSerializer. Serialize and Deserialize wrap a MemoryStream in a BinaryWriter or
 * BinaryReader and pass it to SerializeManifest or DeserializeManifest. Those walk three sections
 * in a fixed order: bundles, then assets, then scenes. Each section and each nested list starts
 * with an Int32 count, and strings use BinaryWriter's length-prefixed encoding. The read methods
 * must mirror the write methods field for field, because nothing in the stream marks where a field
 * begins.
 */
using System;
using System.IO;
using GARDETOR.ResourceSystem.Infrastructure;
using GARDETOR.ResourceSystem.Models;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    public class CustomManifestSerializer : IManifestSerializer
    {
        public byte[] Serialize(AssetBundleManifest manifest)
        {
            // A null manifest is thrown to the caller before the try block, so it is not merely
            // logged.
            if (manifest == null)
                throw new ArgumentNullException("manifest");
            
            using (var memoryStream = new MemoryStream())
            {
                try
                {
                    using (var writer = new BinaryWriter(memoryStream))
                    {
                        SerializeManifest(writer, manifest);
                    }
                    
                    // ToArray runs after the writer's using block has flushed and closed the
                    // stream; MemoryStream.ToArray still works on a closed stream.
                    return memoryStream.ToArray();
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                }
            }

            // Any failure while writing is logged and yields an empty array, never a partial one.
            return new byte[0];
        }

        public AssetBundleManifest Deserialize(byte[] data)
        {
            // Null or empty input is rejected up front, because an empty stream would fail on the
            // very first count read.
            if (data == null || data.Length == 0)
                throw new ArgumentException("Data can't be null or empty");

            AssetBundleManifest manifest = null;
            using (var memoryStream = new MemoryStream(data))
            {
                try
                {
                    using (var reader = new BinaryReader(memoryStream))
                    {
                        manifest = DeserializeManifest(reader);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                }
            }   

            // Null when reading failed, for example with EndOfStreamException from truncated data
            // or an exception thrown by an Add; the error is only logged.
            return manifest;
        }
        
        /// <summary>
        /// The section order here is the file format. DeserializeManifest reads in the same order,
        /// so reordering one without the other misreads every later field.
        /// </summary>
        private void SerializeManifest(BinaryWriter writer, AssetBundleManifest manifest)
        {
            SerializeBundleInfos(writer, manifest);
            SerializeAssetInfos(writer, manifest);
            SerializeSceneInfos(writer, manifest);
        }

        private AssetBundleManifest DeserializeManifest(BinaryReader reader)
        {
            var manifest = new AssetBundleManifest();
            DeserializeBundleInfos(reader, manifest);
            DeserializeAssetInfos(reader, manifest);
            DeserializeSceneInfos(reader, manifest);
            // Restore runs only after all three sections are filled, so it sees the whole
            // manifest.
            manifest.Restore();
            
            return manifest;
        }
        
        /// <summary>
        /// Each bundle record holds the dictionary key, Name, Ux and Size, then the asset names as
        /// a counted list, then CustomInfo as counted key/value string pairs. For example, a single
        /// bundle with key "ui", two asset names and no custom info writes Int32 1 for the section,
        /// then "ui", Name, Ux, Size, Int32 2, both names and Int32 0.
        /// </summary>
        private static void SerializeBundleInfos(BinaryWriter writer, AssetBundleManifest manifest)
        {
            writer.Write(manifest.BundleInfos.Count);
            foreach (var kvp in manifest.BundleInfos)
            {
                var assetBundleName = kvp.Key;
                BundleInfo bundleInfo = kvp.Value;

                writer.Write(assetBundleName);
                writer.Write(bundleInfo.Name);
                // DeserializeBundleInfos reads Ux with ReadUInt32 and Size with ReadInt64, so
                // these writes must stay 4 and 8 bytes wide.
                writer.Write(bundleInfo.Ux);
                writer.Write(bundleInfo.Size);

                writer.Write(bundleInfo.AssetInfos.Count);
                foreach (string assetInfo in bundleInfo.AssetInfos)
                {
                    writer.Write(assetInfo);
                }
                
                writer.Write(bundleInfo.CustomInfo.Count);
                foreach (var item in bundleInfo.CustomInfo)
                {
                    writer.Write(item.Key);
                    writer.Write(item.Value);
                }
            }
        }
        
        /// <summary>
        /// Each asset record holds the key, GameAssetTypeTag, Name, the counted Dependencies, then
        /// the counted CustomInfo pairs. DeserializeAssetInfos reads the same sequence.
        /// </summary>
        private static void SerializeAssetInfos(BinaryWriter writer, AssetBundleManifest manifest)
        {
            writer.Write(manifest.AssetInfos.Count);
            foreach (var kvp in manifest.AssetInfos)
            {
                var assetName = kvp.Key;
                AssetInfo assetInfo = kvp.Value;
                
                writer.Write(assetName);
                writer.Write(assetInfo.GameAssetTypeTag);
                writer.Write(assetInfo.Name);

                writer.Write(assetInfo.Dependencies.Count);
                foreach (string dependency in assetInfo.Dependencies)
                {
                    writer.Write(dependency);
                }
                
                writer.Write(assetInfo.CustomInfo.Count);
                foreach (var item in assetInfo.CustomInfo)
                {
                    writer.Write(item.Key);
                    writer.Write(item.Value);
                }
            }
        }

        /// <summary>
        /// A scene record matches an asset record, with SceneCategory in place of GameAssetTypeTag.
        /// </summary>
        private void SerializeSceneInfos(BinaryWriter writer, AssetBundleManifest manifest)
        {
            writer.Write(manifest.SceneInfos.Count);
            foreach (var kvp in manifest.SceneInfos)
            {
                var sceneName = kvp.Key;
                SceneInfo sceneInfo = kvp.Value;
                
                writer.Write(sceneName);
                writer.Write(sceneInfo.SceneCategory);
                writer.Write(sceneInfo.Name);

                writer.Write(sceneInfo.Dependencies.Count);
                foreach (string dependency in sceneInfo.Dependencies)
                {
                    writer.Write(dependency);
                }
                
                writer.Write(sceneInfo.CustomInfo.Count);
                foreach (var item in sceneInfo.CustomInfo)
                {
                    writer.Write(item.Key);
                    writer.Write(item.Value);
                }
            }
        }
        
        private static void DeserializeBundleInfos(BinaryReader reader, AssetBundleManifest manifest)
        {
            // A zero count means the section was empty, and reading moves straight on to the asset
            // section.
            var count = reader.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                // The dictionary key is read separately from bundleInfo.Name, matching the writer,
                // which stores both.
                var assetBundleName = reader.ReadString();
                var bundleInfo = new BundleInfo();
                bundleInfo.Name = reader.ReadString();
                bundleInfo.Ux = reader.ReadUInt32();
                bundleInfo.Size = reader.ReadInt64();

                {
                    // The inner blocks keep each list's count and loop index local. The asset-name
                    // list is read before CustomInfo, in the order it was written.
                    var bundleInfoAssetInfosCount = reader.ReadInt32();
                    for (var i1 = 0; i1 < bundleInfoAssetInfosCount; i1++)
                    {
                        var bundleInfoAssetInfo = reader.ReadString();
                        bundleInfo.AssetInfos.Add(bundleInfoAssetInfo);
                    }
                }
                {
                    var bundleInfoCustomInfosCount = reader.ReadInt32();
                    for (var i1 = 0; i1 < bundleInfoCustomInfosCount; i1++)
                    {
                        var bundleInfoCustomInfo = reader.ReadString();
                        var bundleInfoCustomInfoValue = reader.ReadString();
                        // Keys arrive in the writer's iteration order. If Add rejects a repeated
                        // key, the exception reaches Deserialize, which logs it and returns null.
                        bundleInfo.CustomInfo.Add(bundleInfoCustomInfo, bundleInfoCustomInfoValue);
                    }
                }
                manifest.BundleInfos.Add(assetBundleName, bundleInfo);
            }
        }

        private void DeserializeAssetInfos(BinaryReader reader, AssetBundleManifest manifest)
        {
            // The asset section starts right after the last bundle record, and its layout mirrors
            // SerializeAssetInfos.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var assetInfoName = reader.ReadString();
                var assetInfo = new AssetInfo();
                assetInfo.GameAssetTypeTag = reader.ReadString();
                assetInfo.Name = reader.ReadString();
                
                {
                    var assetInfoDependenciesCount = reader.ReadInt32();
                    for (var i1 = 0; i1 < assetInfoDependenciesCount; i1++)
                    {
                        var assetInfoDependency = reader.ReadString();
                        assetInfo.Dependencies.Add(assetInfoDependency);
                    }
                }
                {
                    var assetInfoCustomInfosCount = reader.ReadInt32();
                    for (var i1 = 0; i1 < assetInfoCustomInfosCount; i1++)
                    {
                        var assetInfoCustomInfo = reader.ReadString();
                        var assetInfoCustomInfoValue = reader.ReadString();
                        assetInfo.CustomInfo.Add(assetInfoCustomInfo, assetInfoCustomInfoValue);
                    }
                }
                
                manifest.AssetInfos.Add(assetInfoName, assetInfo);
            }
        }
        
        private void DeserializeSceneInfos(BinaryReader reader, AssetBundleManifest manifest)
        {
            // Reads the final section, laid out as SerializeSceneInfos writes it, with
            // SceneCategory before Name.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var sceneInfoName = reader.ReadString();
                var sceneInfo = new SceneInfo();
                sceneInfo.SceneCategory = reader.ReadString();
                sceneInfo.Name = reader.ReadString();
                
                {
                    var sceneInfoDependenciesCount = reader.ReadInt32();
                    for (var i1 = 0; i1 < sceneInfoDependenciesCount; i1++)
                    {
                        var sceneInfoDependency = reader.ReadString();
                        sceneInfo.Dependencies.Add(sceneInfoDependency);
                    }
                }
                {
                    var sceneInfoCustomInfosCount = reader.ReadInt32();
                    for (var i1 = 0; i1 < sceneInfoCustomInfosCount; i1++)
                    {
                        var sceneInfoCustomInfo = reader.ReadString();
                        var sceneInfoCustomInfoValue = reader.ReadString();
                        sceneInfo.CustomInfo.Add(sceneInfoCustomInfo, sceneInfoCustomInfoValue);
                    }
                }

                manifest.SceneInfos.Add(sceneInfoName, sceneInfo);
            }
        }
    }
}
