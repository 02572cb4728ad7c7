/*
 * Loads a URL into a local path, with progress and completion callbacks.
 */
using System;

namespace PrideRen.ResourceSystem {
    public interface IRemoteFileLoader {
        void LoadFile( String url, String localPath, Action<float> progress, Action<RemoteLoadingEventArgs> onLoadComplete );
    }
}
