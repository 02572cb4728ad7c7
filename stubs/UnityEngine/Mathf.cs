// Stand-in for the Unity engine's Mathf: the two members the resource system calls (issue 3 brings
// the whole class; keep that one).
namespace UnityEngine
{
    public static class Mathf
    {
        public static int Min(int a, int b)
        {
            return a < b ? a : b;
        }

        /// <summary>Interpolates from a to b by t clamped to [0, 1].</summary>
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * (t < 0f ? 0f : t > 1f ? 1f : t);
        }
    }
}
