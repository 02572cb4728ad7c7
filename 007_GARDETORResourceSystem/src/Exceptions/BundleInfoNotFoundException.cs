/*
 * Exception for a bundle name that has no BundleInfo in the manifest. The name is kept and shown
 * in the message.
 */
using System;

namespace GARDETOR.ResourceSystem.Exceptions
{
    public class BundleInfoNotFoundException : Exception
    {
        public string BundleName { get; private set; }

        public BundleInfoNotFoundException(string bundleName) : base(string.Format("BundleInfo '{0}' not found in Manifest", bundleName))
        {
            this.BundleName = bundleName;
        }
    }
}
