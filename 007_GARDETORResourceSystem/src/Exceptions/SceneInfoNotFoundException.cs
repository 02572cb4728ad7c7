/*
 * Exception for a scene name that has no SceneInfo in the manifest. The name is kept and shown in
 * the message.
 */
using System;

namespace GARDETOR.ResourceSystem.Exceptions
{
    public class SceneInfoNotFoundException : Exception
    {
        public string SceneName { get; private set; }

        public SceneInfoNotFoundException(string sceneName) : base(string.Format("SceneInfo '{0}' not found in Manifest", sceneName))
        {
            this.SceneName = sceneName;
        }
    }
}
