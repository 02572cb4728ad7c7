/*
 * Event data for a scene preload: the error, if there was one, and the list of scene keys
 * involved, kept as the same list object the caller passed.
 */
using System;
using System.Collections.Generic;

namespace PrideRen.ResourceSystem
{
    public class ScenesPreloadEventArgs : BasicEventArgs
    {
        public ScenesPreloadEventArgs(List<string> sceneKeys, Exception error = null)
            : base(error)
        {
            SceneKeys = sceneKeys;
        }

        public List<string> SceneKeys { get; private set; }
    }
}
