using System.Collections.Generic;
using PrideRen.ResourceSystem;
using UnityEngine;

namespace evbenia
{
    /// <summary>
    /// Puts pictures from the resource system on NGUI textures. A texture's pictures are held for its
    /// GameObject until Cleanup (or until it is destroyed). A picture that cannot be loaded is logged
    /// and changes nothing more.
    /// </summary>
    public static class ImageLoader
    {
        private static readonly Dictionary<UITexture, string> Requested = new Dictionary<UITexture, string>();
        private static readonly Dictionary<UITexture, string> Shown = new Dictionary<UITexture, string>();

        /// <param name="cached">Keeps the picture the texture showed before held for it; otherwise
        /// that one is released once the new one is set.</param>
        /// <param name="asyncSuppress">Keeps the previous picture on while the new one loads;
        /// otherwise the texture is blank meanwhile.</param>
        /// <param name="customSize">The size the texture takes; zero takes the picture's own.</param>
        /// <param name="keepAspect">Fits the picture inside customSize with its proportions.</param>
        public static void SetImage(UITexture texture, string assetName, bool cached = true, bool asyncSuppress = false, Vector2 customSize = default(Vector2), bool keepAspect = false)
        {
            Load(texture, assetName, !asyncSuppress, !cached, customSize, keepAspect, false);
        }

        /// <param name="clear">Blanks the texture while the picture loads and releases the one it
        /// showed.</param>
        /// <param name="localSize">The size the texture takes.</param>
        /// <param name="checkLoaderContext">Drops the picture if the texture was given another one,
        /// or cleaned up, while it loaded.</param>
        public static void SetImage(UITexture texture, string assetName, bool clear, Vector2 localSize, bool checkLoaderContext)
        {
            Load(texture, assetName, clear, clear, localSize, false, checkLoaderContext);
        }

        /// <summary>
        /// Blanks the texture and releases the picture it shows.
        /// </summary>
        public static void Cleanup(UITexture texture)
        {
            string shown;
            Requested.Remove(texture);
            if (Shown.TryGetValue(texture, out shown))
            {
                Shown.Remove(texture);
                Release(texture, shown, null);
            }
            texture.mainTexture = null;
        }

        private static void Load(UITexture texture, string assetName, bool blank, bool release, Vector2 size, bool keepAspect, bool checkContext)
        {
            Requested[texture] = assetName;
            if (blank)
            {
                texture.mainTexture = null;
            }
            RSHelper.LoadTexture(texture.gameObject, assetName, (picture, pictureSize) =>
            {
                if (picture == null)
                {
                    Logs.Add("ImageLoader: no picture " + assetName, LoggerLevel.WARNING);
                    return;
                }
                string shown;
                Shown.TryGetValue(texture, out shown);
                string requested;
                if (checkContext && (!Requested.TryGetValue(texture, out requested) || requested != assetName))
                {
                    Release(texture, assetName, shown);
                    return;
                }
                if (release)
                {
                    Release(texture, shown, assetName);
                }
                Shown[texture] = assetName;
                texture.mainTexture = picture;
                Fit(texture, picture, size, keepAspect);
            });
        }

        private static void Release(UITexture texture, string assetName, string keptName)
        {
            if (assetName != null && assetName != keptName)
            {
                RSHelper.Storage.AssetsCache.Unload(texture.gameObject, assetName);
            }
        }

        private static void Fit(UITexture texture, Texture2D picture, Vector2 size, bool keepAspect)
        {
            if (size == Vector2.zero)
            {
                texture.MakePixelPerfect();
                return;
            }
            float scale = keepAspect ? Mathf.Min(size.x / picture.width, size.y / picture.height) : 1f;
            texture.width = Mathf.RoundToInt(keepAspect ? picture.width * scale : size.x);
            texture.height = Mathf.RoundToInt(keepAspect ? picture.height * scale : size.y);
        }
    }
}
