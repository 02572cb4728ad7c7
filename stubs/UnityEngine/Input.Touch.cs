// Stand-in for the Unity engine's touch input: the screen holds the touches the host last set
// (Engine.SetTouches) until it sets others.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static partial class Input
    {
        internal static Touch[] Touches = new Touch[0];

        public static int touchCount
        {
            get { return Touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return Touches[index];
        }
    }

    public static partial class Engine
    {
        /// <summary>Sets the touches on the screen, in order; none lifts every finger.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.Touches = touches;
        }
    }
}
