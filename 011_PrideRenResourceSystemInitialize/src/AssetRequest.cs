/*
 * Represents a request to load an asset by a non-empty key, with optional extra parameters that
 * tell apart loads of the same key and a load priority that can change later. Setting Priority to
 * a new value stores it and then passes it to OnPriorityChanged subscribers, whose add and remove
 * accessors update the handler list with a compare-and-swap loop so that concurrent subscriptions
 * are not lost.
 */
using System;
using System.Threading;


namespace PrideRen.ResourceSystem.InitializeSystem
{
    public class AssetRequest
    {
        private Action<ResourcesPriority> m_onPriorityChanged;
        public event Action<ResourcesPriority> OnPriorityChanged
        {
            add
            {
                Action<ResourcesPriority> temp = m_onPriorityChanged;
                Action<ResourcesPriority> comparand;
                do
                {
                    // The swap succeeds only if the field still holds the delegate read here; if
                    // another thread changed it meanwhile, the loop retries with that newer value.
                    comparand = temp;
                    Action<ResourcesPriority> value2 = (Action<ResourcesPriority>)Delegate.Combine(comparand, value);
                    temp = Interlocked.CompareExchange(ref m_onPriorityChanged, value2, comparand);
                }
                while ((object)temp != comparand);
            }
            remove
            {
                Action<ResourcesPriority> temp = m_onPriorityChanged;
                Action<ResourcesPriority> comparand;
                do
                {
                    comparand = temp;
                    Action<ResourcesPriority> value2 = (Action<ResourcesPriority>)Delegate.Remove(comparand, value);
                    temp = Interlocked.CompareExchange(ref m_onPriorityChanged, value2, comparand);
                }
                while ((object)temp != comparand);
            }
        }

        /// <summary>
        /// Assets key
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Additional load params.
        /// Used if you need to load same assets but they have some parameters that should differ them. 
        /// </summary>
        public object AdditionalParams { get; set; }

        private ResourcesPriority _priority;
        ///<summary>
        /// Asset load priority
        ///</summary>
        public ResourcesPriority Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                // Assigning the current priority again returns early, so handlers fire only on an
                // actual change.
                if (_priority == value)
                {
                    return;
                }
                _priority = value;
                if (m_onPriorityChanged != null) { m_onPriorityChanged(_priority); }
            }
        }


        public AssetRequest(string key, object additionalParams = null, ResourcesPriority priority = ResourcesPriority.Normal)
        {
            if (string.IsNullOrEmpty(key))
            {
                // An empty string is rejected here too, not only null.
                throw new ArgumentNullException("key");
            }
            Key = key;
            AdditionalParams = additionalParams;
            // Sets the backing field directly, so construction raises no priority event.
            _priority = priority;
        }
    }
}
