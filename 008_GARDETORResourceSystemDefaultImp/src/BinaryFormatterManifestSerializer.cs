/*
 * Turns an AssetBundleManifest into bytes and back through BinaryFormatter, implementing
 * IManifestSerializer. Serialize calls Trim before writing and Untrim after the bytes are copied
 * out. Deserialize calls Untrim and then Restore on the object it reads. Errors in either
 * direction are logged instead of thrown.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GARDETOR.ResourceSystem.Infrastructure;
using GARDETOR.ResourceSystem.Models;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    public class BinaryFormatterManifestSerializer : IManifestSerializer
    {
        public byte[] Serialize(AssetBundleManifest manifest)
        {
            var formatter = new BinaryFormatter();
            using (var memoryStream = new MemoryStream())
            {
                try
                {
                    manifest.Trim();
                    formatter.Serialize(memoryStream, manifest);
                    var data = memoryStream.ToArray();
                    manifest.Untrim();

                    return data;
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                }
            }

            // Reached only when serialization threw, so callers get an empty array rather than an
            // exception.
            return new byte[0];
        }

        public AssetBundleManifest Deserialize(byte[] data)
        {
            AssetBundleManifest manifest = null;
            var formatter = new BinaryFormatter();
            using (var memoryStream = new MemoryStream(data))
            {
                try
                {
                    manifest = (AssetBundleManifest)formatter.Deserialize(memoryStream);
                    manifest.Untrim();
                    manifest.Restore();
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                }
            }

            // Null when reading or the cast failed, because the catch only logs and lets this
            // return go ahead.
            return manifest;
        }
    }
}
