/*
 * Event data for a remote load: the error, if there was one, and a local path string that defaults
 * to empty.
 */
using System;

namespace PrideRen.ResourceSystem
{
    public class RemoteLoadingEventArgs : BasicEventArgs
    {
        public RemoteLoadingEventArgs(string localPath = "", Exception error = null)
            : base(error)
        {
            LocalPath = localPath;
        }

        public string LocalPath { get; private set; }
    }
}
