/*
 * Serialises downloads through one queue: a coroutine started in Start checks the queue once per
 * fixed update and launches the next entry only when no download is in flight. Entries with a
 * bundle callback go through Unity's versioned cache, and the others fetch raw bytes. Each
 * finished download clears Current, which unblocks the next entry, and results are handed back by
 * posting the callback to the static Dispatcher.Current queue. Working is set in Start and cleared
 * on destroy or quit, and it keeps the loop alive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideRen.Services {
    public class DownloadService : MonoBehaviour {
        /// <summary>
        /// One pending request; a non-null bundleAction marks it as a bundle request, and retried
        /// is set only on the second attempt after a failure.
        /// </summary>
        class QueueEntry {
            public Uri uri;
            public Action<bool, byte[]> dataAction;
            public Action<bool, WWW> bundleAction;
            public int version;
            public bool retried;
        }
        Queue<QueueEntry> downloadQueue_;

        static DownloadService _instance;
        /// <summary>
        /// AddComponent triggers Awake immediately, so the queue exists before any Download call,
        /// but nothing is dequeued until Unity calls Start.
        /// </summary>
        public static DownloadService Instance{
            get{
                if (_instance == null){
                    GameObject go = new GameObject("DownloadService");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<DownloadService>();
                }
                return _instance;
            }
        }

        void Awake() {
            downloadQueue_ = new Queue<QueueEntry>();
        }

        void OnApplicationQuit() {
            OnDestroy();
        }

        void OnDestroy() {
            Working = false;
        }

        public bool Working { get; set; }

        QueueEntry current_;
        QueueEntry Current {
            get{
                return current_;
            }
            set{
                current_ = value;
            }
        }

        IEnumerator ProcessQueue_() {
            while (Working) {
                yield return new WaitForFixedUpdate();
                lock (downloadQueue_) {
                    // A non-null Current means a download is still running, so at most one request
                    // is active at a time.
                    if (Current == null && downloadQueue_.Count > 0) {
                        Current = downloadQueue_.Dequeue();
                        if (Current.bundleAction != null) {
                            StartCoroutine(DownloadBundle_(Current.uri, Current.bundleAction, Current.version, Current.retried));
                        } else {
                            StartCoroutine(DownloadFile_(Current.uri, Current.dataAction));
                        }
                    }
                }
            }
        }

        void Start() {
            Working = true;
            StartCoroutine(ProcessQueue_());
        }

        public void Download(Uri uri, Action<bool, byte[]> callback) {
            QueueEntry e = new QueueEntry();
            e.uri = uri;
            e.dataAction = callback;
            lock (downloadQueue_) {
                downloadQueue_.Enqueue(e);
            }
        }

        public void DownloadBundle(Uri Uri, Action<bool, WWW> callback, int version)
        {
            QueueEntry e = new QueueEntry();
            e.uri = Uri;
            e.bundleAction = callback;
            e.version = version;
            lock (downloadQueue_)
            {
                downloadQueue_.Enqueue(e);
            }
        }

        IEnumerator DownloadBundle_(Uri uri, Action<bool, WWW> callback, int version, bool retried)
        {
            // Unity returns the cached bundle when one with this URL and version is stored, and
            // otherwise downloads and caches it.
            WWW wwwAsset = WWW.LoadFromCacheOrDownload(uri.AbsoluteUri, version);
            yield return wwwAsset;
            // Cleared before the callback is posted, so the processing loop can start the next
            // entry on its next pass.
            Current = null;
            if (wwwAsset.error == null)
            {
                // The callback receives the WWW object itself, which is not disposed here.
                PrideRen.Threading.Dispatcher.Current.PostTask(() => callback(true, wwwAsset));
            }
            else {
                // An error that comes with no asset bundle queues the same request again once, at
                // the back of the queue; a second failure is reported.
                if(wwwAsset.assetBundle == null && !retried)
                {
                    lock (downloadQueue_)
                    {
                        downloadQueue_.Enqueue(new QueueEntry { uri = uri, bundleAction = callback, version = version, retried = true });
                    }
                }
                else
                {
                    Debug.LogError($"Unabled to download asset {uri.AbsoluteUri}, error: {wwwAsset.error}");
                    PrideRen.Threading.Dispatcher.Current.PostTask(() => callback(false, null));
                }
            }
        }

        IEnumerator DownloadFile_(Uri uri, Action<bool, byte[]> callback) {
            using (WWW www = new WWW(uri.AbsoluteUri)) {
                yield return www;
                current_ = null;
                if (www.error == null) {
                    // The bytes are read inside the using block; the posted lambda captures this
                    // array, not the WWW, which is disposed when the block ends.
                    var data = www.bytes;
                    PrideRen.Threading.Dispatcher.Current.PostTask(() => callback(true, data));
                }
                else {
                    Debug.LogError($"Unabled to download {uri.AbsoluteUri}, error: {www.error}");
                    PrideRen.Threading.Dispatcher.Current.PostTask(() => callback(false, null));
                }
            }
        }
    }
}
