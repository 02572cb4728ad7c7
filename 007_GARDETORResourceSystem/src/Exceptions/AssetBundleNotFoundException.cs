/*
 * Exception type that adds nothing to Exception; its constructors hand an optional message and
 * inner cause to the base class.
 */
using System;

namespace GARDETOR.ResourceSystem.Exceptions
{
    public class AssetBundleNotFoundException : Exception
    {
        public AssetBundleNotFoundException()
        { }

        public AssetBundleNotFoundException(string message) : base(message)
        { }

        public AssetBundleNotFoundException(string message, Exception inner) : base(message, inner)
        { }
    }
}
