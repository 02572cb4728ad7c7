using UnityEngine;

using System;
using System.IO;

using PrideRen.Infrastructure;

using PrideRen.Threading;

using Log = System.Log;

namespace PrideRen.Managers
{
    /// <summary>
    /// Responsible for bundled game object.
    /// </summary>
    public class BundleObjectAssetHandle<T> : IModifiebleAssetHandle, IAssetHandle<T> where T : Component
    {
        // Event that fires when asset downloads
        public event EventHandler AssetDownloaded;

        /// <summary>
        /// Accepts only an AssetBundle. It instantiates the bundle's main asset under the shared
        /// parent and exposes its T component. A second call replaces the earlier instance.
        /// </summary>
        public void SetAsset (object asset)
        {
            var assetBundle = asset as AssetBundle;

            if (assetBundle == null) {
                throw new ArgumentException ("asset is not an AssetBundle");
            }

            // Save for future use
            bundle = assetBundle;

            // Destroy the earlier instance so a reload does not leave a second copy in the scene.
            if (go_ != null) {
                GameObject.Destroy (go_);
            }

            go_ = GameObject.Instantiate (assetBundle.mainAsset) as GameObject;

            // Example: a bundle named "ui/shop/panel" gives a GameObject named "panel".
            go_.name = Path.GetFileName (assetBundle.name);

            // All objects are attached to this Gameobject
            go_.transform.SetParent (Parent.transform, false);

            // Asset is null when the instantiated object carries no T, and IsReady is still set
            // below.
            Asset = go_.GetComponent<T> ();

            // Markas as cached.
            IsReady = true;

            // Event
            if (AssetDownloaded != null) {
                AssetDownloaded (this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has downloaded asset.
        /// </summary>
        /// <value><c>true</c> if this instance has downloaded asset; otherwise, <c>false</c>.</value>
        public bool IsReady {
            get;
            private set;
        }

        /// <summary>
        /// Gets the parent to hold all bundle objects in one place.
        /// </summary>
        private static GameObject Parent {
            get {
                // Unity's == null is also true for a destroyed object, so the parent is recreated
                // after it is destroyed, for example by a scene unload.
                if (bundleObjectsParent_ == null) {
                    bundleObjectsParent_ = new GameObject ("[Bundles]");
                }

                return bundleObjectsParent_;
            }
        }

        private static GameObject bundleObjectsParent_ = null;

        /// <summary>
        /// Gets the asset.
        /// </summary>
        /// <value>The asset.</value>
        public T Asset {
            get;
            private set;
        }

        AssetBundle bundle;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrideRen.Managers.BundleObjectAssetHandle`1"/> class.
        /// </summary>
        /// <param name="bundleHandle">Bundle handle.</param>
        public BundleObjectAssetHandle (IAssetHandle<AssetBundle> bundleHandle)
        {

            // With a null handle nothing is subscribed, and the instance stays not ready until
            // SetAsset is called directly.
            if (bundleHandle == null) {
                return;
            }

            bundleHandle_ = bundleHandle;

            // Bundle handle will call all callbacks when it will be ready
            bundleHandle.LazyCallOnAssetLoaded ((AssetBundle ab) => {
                // A handle disposed while loading releases the bundle instead of instantiating it.
                if (disposed_) {
                    if (ab != null) {
                        ab.Unload (true);
                    }
                    return;
                }
                SetAsset (ab);
            });
        }

        #region IDisposable implementation

        /// <summary>
        /// Schedules disposal on the dispatcher.
        /// </summary>
        ~BundleObjectAssetHandle ()
        {
            // Finalizers run on the GC thread, where Unity objects cannot be destroyed, so cleanup
            // is posted to the dispatcher.
            Dispatcher.Current.PostTask (() => Dispose (false));
        }

        bool disposed_ = false;

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        /// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.</value>
        public bool Disposed {
            get {
                return disposed_;
            }
        }

        /// <summary>
        /// Releases all resource used by the <see cref="PrideRen.Managers.BundleObjectAssetHandle[T]"/> object.
        /// </summary>
        /// <remarks>Call
        /// <see cref="Dispose()"/>
        /// when you are finished using the
        /// <see cref="PrideRen.Managers.BundleObjectAssetHandle[T]"/>. The <see cref="Dispose()"/> method leaves the
        /// <see cref="PrideRen.Managers.BundleObjectAssetHandle[T]"/> in an unusable state. After calling
        /// <see cref="Dispose()"/>, you must release all references to the
        /// <see cref="PrideRen.Managers.BundleObjectAssetHandle[T]"/> so the garbage collector can reclaim the memory
        /// that the <see cref="PrideRen.Managers.BundleObjectAssetHandle[T]"/> was occupying.</remarks>
        public void Dispose ()
        {
            Log.Warning ("Directly dispossing asset");
            Dispose (true);

            GC.SuppressFinalize (this);
        }

        /// <summary>
        /// Dispose game objects
        /// </summary>
        /// <param name="disposing">If set to <c>true</c> disposing.</param>
        protected virtual void Dispose (bool disposing)
        {
            // Runs at most once; later calls do nothing.
            if (!disposed_) {
                if (disposing) {
                }

                // Dropping subscribers keeps a late load from notifying released listeners.
                AssetDownloaded = null;

                if (go_ != null) {
                    UnityEngine.Object.Destroy (go_);
                    go_ = null;
                }

                // Release memory of bundle handle
                if (bundleHandle_ != null && bundleHandle_.IsReady && !bundleHandle_.Disposed && bundleHandle_.Asset != null) {
                    bundleHandle_.Asset.Unload (true);
                    bundleHandle_.Dispose ();
                    bundleHandle_ = null;
                }

                // Release memory of bundle
                if (bundle != null) {
                    bundle.Unload (true);
                    bundle = null;
                }

                disposed_ = true;
            }
        }

        private IAssetHandle<AssetBundle> bundleHandle_;

        /// <summary>
        /// Gets the handle internal type.
        /// </summary>
        /// <returns>The type.</returns>
        Type IModifiebleAssetHandle.GetType ()
        {
            return this.GetType ();
        }

        #endregion
        GameObject go_;
    }
}
