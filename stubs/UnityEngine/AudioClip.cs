// Stand-in for the Unity engine's AudioClip: a sound asset; there is no audio device, so nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
