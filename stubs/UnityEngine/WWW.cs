// Stand-in for the Unity engine's WWW: fetches an http(s) URL, or a file by path or file:// URL, on a
// worker thread; a coroutine yielding it waits until isDone.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient Http = new HttpClient();

        private byte[] _bytes;
        private string _error;
        private AssetBundle _assetBundle;
        private volatile bool _isDone;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Fetch());
        }

        /// <summary>Fetches the URL again; the version is not kept, as no download cache is kept.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public string url { get; private set; }

        public ThreadPriority threadPriority { get; set; }

        public bool isDone
        {
            get { return _isDone; }
        }

        public float progress
        {
            // Jumps straight from 0 to 1 when the fetch ends, unlike Unity, which reports partial
            // progress while downloading.
            get { return _isDone ? 1f : 0f; }
        }

        public string error
        {
            get { return _isDone ? _error : null; }
        }

        public byte[] bytes
        {
            get { return _isDone ? _bytes : null; }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (_assetBundle == null && bytes != null)
                {
                    _assetBundle = AssetBundle.FromStream(new MemoryStream(_bytes), Path.GetFileNameWithoutExtension(url));
                }
                return _assetBundle;
            }
        }

        public override bool keepWaiting
        {
            get { return !_isDone; }
        }

        /// <summary>
        /// Does nothing in this stub, so a fetch already started still runs to its end, unlike
        /// Unity, where disposing aborts the download.
        /// </summary>
        public void Dispose()
        {
        }

        private async Task Fetch()
        {
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (var response = await Http.GetAsync(url))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            _bytes = await response.Content.ReadAsByteArrayAsync();
                        }
                        else
                        {
                            _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                else
                {
                    string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
                    _bytes = File.ReadAllBytes(Uri.UnescapeDataString(path));
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
            _isDone = true;
        }
    }
}
