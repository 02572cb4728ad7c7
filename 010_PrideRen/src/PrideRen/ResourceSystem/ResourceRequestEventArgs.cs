/*
 * Event arguments for a resource request that carry optional result data plus an error passed to
 * the base class; the shorter constructors default the missing one to null.
 */
using System;

namespace PrideRen.ResourceSystem {
    public class ResourceRequestEventArgs : BasicEventArgs {
        public ResourceRequestEventArgs() : base(null) {

        }

        public ResourceRequestEventArgs(object data, Exception error) : base(error) {
            Data = data;
        }

        public ResourceRequestEventArgs(Exception error) : this(null, error) {

        }

        public ResourceRequestEventArgs(object data) : this(data, null) {

        }

        public object Data { get; private set; }
    }
}
