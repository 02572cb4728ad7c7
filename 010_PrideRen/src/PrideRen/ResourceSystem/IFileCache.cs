/*
 * Contracts for a disk cache of fetched files: IFileCache checks, registers and loads cached
 * bundles or raw bytes by BundleInfo or by URL key, reporting results through callbacks, while
 * IFileCacheNameProvider turns those same inputs into cache paths and keys under a settable
 * folder.
 */
using System;
using UnityEngine;

namespace PrideRen.ResourceSystem {
    public interface IFileCache {
        String CacheFolder { get; }
        IFileCacheNameProvider FileCacheNameProvider { get; }

        void InitFileCacheDirectory();
        void InitFileCacheDirectoryAsync( Action onDone );

        bool Contains( BundleInfo bundleInfo );
        bool Contains( String key );
        /// <summary>
        /// Each Add overload pairs with the Contains overload taking the same kind of key.
        /// </summary>
        void Add( BundleInfo bundleInfo, String localPath );
        void Add( String url, String localPath );

        void LoadBundle( BundleInfo bundleInfo, Action<float> progressCallback, Action<ObjectLoadedEventArgs<AssetBundle>> resultCallback );
        void LoadData( string key, Action<float> progressCallback, Action<ObjectLoadedEventArgs<byte[]>> resultCallback );

        long GetAvailableSpace();
    }

    public interface IFileCacheNameProvider {
        String CacheFolder { get; set; }
        String GetFileCachePath( BundleInfo bundleInfo );
        String GetFileCachePath( string url );
        String GetFileCacheKey( BundleInfo bundleInfo );
        String GetFileCacheKey( string url );
        uint GetUx( String fileName, uint defaultValue = 1 );
        String GetPathWithoutUx( String path );
    }
}
