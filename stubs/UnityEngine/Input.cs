// Stand-in for the Unity engine's keyboard input: a key the host presses (Engine.PressKey) is down
// in the next frame and up in the frame after.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Alpha0 = 48,
        KeypadEnter = 271
    }

    public static partial class Input
    {
        internal static readonly Dictionary<KeyCode, int> DownFrames = new Dictionary<KeyCode, int>();

        public static bool GetKeyDown(KeyCode key)
        {
            return DownFrames.TryGetValue(key, out int frame) && frame == Time.frameCount;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return DownFrames.TryGetValue(key, out int frame) && frame + 1 == Time.frameCount;
        }
    }

    public static partial class Engine
    {
        /// <summary>Presses a key: down in the next frame, up in the one after.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.DownFrames[key] = Time.frameCount + 1;
        }
    }
}
