// Stand-in for the Unity engine's Animator: nothing is animated, so triggers and rebinding change
// nothing that can be seen.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }

        public void Rebind()
        {
        }
    }
}
