/*
 * Exception carrying a fixed message that the manifest was not loaded.
 */
using System;

namespace GARDETOR.ResourceSystem.Exceptions
{
    public class ManifestNotLoadedException : Exception
    {
        public ManifestNotLoadedException() : base("Manifest was not loaded")
        {

        }
    }
}
