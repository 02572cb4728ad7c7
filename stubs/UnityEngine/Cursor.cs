// Stand-in for the Unity engine's Cursor: whether the pointer is locked to the window and shown.
namespace UnityEngine
{
    public enum CursorLockMode
    {
        None,
        Locked,
        Confined,
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }
}
