/*
 * Carries either a loaded object of type T with no error, or an error with Object left at its
 * default.
 */
using System;

namespace PrideRen.ResourceSystem
{
    public class ObjectLoadedEventArgs<T> : BasicEventArgs
    {
        public ObjectLoadedEventArgs(T result)
            : base(null)
        {
            Object = result;
        }

        public ObjectLoadedEventArgs(Exception error)
            : base(error)
        {
        }

        public T Object { get; protected set; }
    }
}
