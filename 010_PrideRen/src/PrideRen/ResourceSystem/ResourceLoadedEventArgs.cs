/*
 * Load result that adds the resource name to the base error and sets Object to the loaded value.
 */
using UnityEngine;

namespace PrideRen.ResourceSystem {
    public class ResourceLoadedEventArgs<T> : ObjectLoadedEventArgs<T> {
        public ResourceLoadedEventArgs( string resourceName, System.Exception error, T result ) : base( error ) {
            ResourceName = resourceName;
            Object = result;
        }

        public string ResourceName { get; private set; }
    }
}
