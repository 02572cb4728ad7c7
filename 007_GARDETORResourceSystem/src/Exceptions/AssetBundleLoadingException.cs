/*
 * Exception type that adds nothing to Exception; its constructors hand an optional message and
 * inner cause to the base class.
 */
using System;

namespace GARDETOR.ResourceSystem.Exceptions
{
    public class AssetBundleLoadingException : Exception
    {
        public AssetBundleLoadingException()
        { }

        public AssetBundleLoadingException(string message) : base(message)
        { }

        public AssetBundleLoadingException(string message, Exception inner) : base(message, inner)
        { }
    }
}
