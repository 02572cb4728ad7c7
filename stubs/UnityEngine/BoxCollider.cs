// Stand-in for the Unity engine's colliders: what takes touches on an object, while enabled.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }
}
