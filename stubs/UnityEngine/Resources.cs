// Stand-in for the Unity engine's Resources and ResourceRequest: assets are plain files in the
// Resources folder beside the program (text and bytes as TextAsset, PNG and JPEG as Texture2D),
// named by their path without extension; async loads finish on the next frame. A prefab that is
// not there, or a .prefab file (also in an AssetBundle), is a blank placeholder (Prefabs) with the
// file's layout, if it has one, laid over it.
using System;
using System.IO;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; private set; }

        internal void Complete(Object loaded)
        {
            asset = loaded;
            Finish();
        }
    }

    public static partial class Resources
    {
        internal static string Folder
        {
            get { return Path.Combine(Application.dataPath, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(Folder, path);
            string directory = Path.GetDirectoryName(full);
            if (!Directory.Exists(directory))
            {
                return Prefabs.Placeholder(path, systemTypeInstance);
            }
            foreach (string file in Directory.GetFiles(directory, Path.GetFileName(full) + ".*"))
            {
                var asset = CreateAsset(file, File.ReadAllBytes(file), systemTypeInstance);
                if (asset != null)
                {
                    return asset;
                }
            }
            return Prefabs.Placeholder(path, systemTypeInstance);
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest();
            Engine.NextFrame(() => request.Complete(Load(path, type)));
            return request;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var request = new ResourceRequest();
            Engine.NextFrame(() => request.Complete(null));
            return request;
        }

        /// <summary>The asset a file's bytes make for the requested type, or null if they make none.</summary>
        internal static Object CreateAsset(string fileName, byte[] bytes, Type type)
        {
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            Object asset;
            if (extension == ".png" || extension == ".jpg" || extension == ".jpeg")
            {
                var texture = new Texture2D(2, 2);
                asset = texture.LoadImage(bytes) ? texture : null;
            }
            else if (extension == ".prefab")
            {
                asset = Prefabs.Placeholder(Path.ChangeExtension(fileName, null), type, bytes);
            }
            else
            {
                asset = new TextAsset(bytes);
            }
            if (asset == null || !type.IsInstanceOfType(asset))
            {
                return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(fileName);
            return asset;
        }
    }
}
