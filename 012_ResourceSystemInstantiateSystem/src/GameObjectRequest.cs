/*
 * Holds a request for an object named by a non-empty key, with optional extra parameters and a
 * priority that defaults to Low; change-event subscribers hear each new priority value.
 */
using System;

namespace ResourceSystem.InstantiateSystem
{
    public class GameObjectRequest
    {
        public event Action<ResourcesPriority> OnPriorityChanged;

        public string Key { get; private set; }
        public object AdditionalParams { get; set; }

        private ResourcesPriority _priority;
        public ResourcesPriority Priority
        {
            get { return _priority; }
            set
            {
                // Assigning the current value returns early, so the event fires only on a real
                // change.
                if (_priority == value)
                    return;

                _priority = value;

                if (OnPriorityChanged != null)
                {
                    OnPriorityChanged(_priority);
                }
            }
        }

        public GameObjectRequest(string key, object additionalParams = null, ResourcesPriority priority = ResourcesPriority.Low)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            Key = key;
            AdditionalParams = additionalParams;
            // Sets the field directly, so the initial priority raises no event.
            _priority = priority;
        }
    }
}
