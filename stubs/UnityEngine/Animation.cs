// Stand-in for the Unity engine's legacy Animation: nothing is animated; it keeps a state (speed)
// for each clip name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!_states.TryGetValue(name, out state))
                {
                    _states[name] = state = new AnimationState();
                }
                return state;
            }
        }

        public bool Play()
        {
            return true;
        }

        public void Stop()
        {
        }
    }
}
