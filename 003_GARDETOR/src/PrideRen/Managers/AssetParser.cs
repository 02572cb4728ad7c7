/*
 * Turns raw bytes into Unity objects by looking up a parse function keyed on the requested type.
 * The functions are registered once, in the constructor. Texture2D, AmfAsset and BinaryAsset each
 * have their own function, and Parse<T> casts the result of the non-generic Parse.
 */
using UnityEngine;

using System;

using System.Collections.Generic;

using PrideRen.Assets;
using PrideRen.Infrastructure;

namespace PrideRen.Managers
{
    public class AssetParser : IAssetParser
    {
        /// <summary>
        /// Lookup is by exact type, so a subtype of a registered type finds no parser.
        /// </summary>
        private Dictionary<System.Type, Func<byte[], string, UnityEngine.Object>> assetParsers_;

        public AssetParser ()
        {
            InitTypeParsers_ ();
        }

        private void InitTypeParsers_()
        {
            assetParsers_ = new Dictionary<Type, Func<byte[], string, UnityEngine.Object>>();

            // Register your asset parsers here
            assetParsers_.Add (typeof(Texture2D), ParseTexture_);
            assetParsers_.Add (typeof (AmfAsset), ParseAmf_);
            assetParsers_.Add (typeof (BinaryAsset), ParseBinary_);

        }

        UnityEngine.Object ParseBinary_ (byte[] data, string filePath) {
            var ba = ScriptableObject.CreateInstance<BinaryAsset> ();
            ba.Bytes = data;

            return ba;
        }

        UnityEngine.Object ParseTexture_ (byte[] data, string filePath)
        {
            if (data == null) {
                return null;
            }

            // The 1x1 size is only a starting size; LoadImage resizes the texture to match the
            // decoded image.
            var tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            tex.wrapMode = TextureWrapMode.Clamp;
            tex.filterMode = FilterMode.Trilinear;

            tex.LoadImage(data);
            // Passing true asks Unity for high-quality compression.
            tex.Compress(true);

            return tex;
        }

        UnityEngine.Object ParseAmf_ (byte[] data, string filePath)
        {
            if (data == null) {
                return null;
            }

            var amfAsset = ScriptableObject.CreateInstance<AmfAsset> ();

            amfAsset.Set (data);

            return amfAsset;
        }

        public T Parse<T>(Byte[] data, string filePath) where T : UnityEngine.Object
        {
            return (T)Parse (typeof (T), data, filePath);
        }

        public UnityEngine.Object Parse (System.Type type, Byte[] data, string filePath)
        {
            // A type with no registered parser throws ArgumentException naming that type.
            if (!assetParsers_.ContainsKey (type)) {
                throw new ArgumentException (string.Format ("There is no parser for {0}", type.Name));
            }

            return assetParsers_ [type].Invoke (data, filePath);
        }
    }
}
