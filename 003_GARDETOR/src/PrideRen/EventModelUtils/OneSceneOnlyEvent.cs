/*
 * Gives static helpers that subscribe to, unsubscribe from and publish one shared CompositeEvent
 * per EventType, fetched from GlobalEvents. Each subscription's token is also recorded in a
 * PerSceneEventSystem cache, and each unsubscribe removes it again. C# gives each closed generic
 * type its own static fields, so each pair of type arguments has its own event and cache.
 * Exceptions thrown while publishing are logged, not rethrown.
 */
namespace PrideRen.EventModelUtils
{
    using System;
    using PrideRen.EventModel;

    public class OneSceneOnlyEvent<EventType, ArgsType> : CompositeEvent<ArgsType> where EventType : CompositeEvent<ArgsType>, new()
    {
        protected static PerSceneEventSystem cache;
        protected static EventType evt;
        /// <summary>
        /// Fetched once from GlobalEvents and then reused, so it stays the same instance that
        /// GlobalEvents returns for EventType.
        /// </summary>
        protected static EventType Evt
        {
            get
            {
                if(evt == null)
                {
                    evt = GlobalEvents.GetEvent<EventType>();
                }

                return evt;
            }
        }

        public static void GlobalSubscribe(Action<ArgsType> action)
        {
            // Passing true makes the event hold the action strongly, so the subscriber stays alive
            // until it unsubscribes. The action is delivered on the publisher's thread with a
            // filter that always passes.
            var token = Evt.Subscribe(action,true);
            if(cache == null)
            {
                // Created on the first subscribe.
                cache = new PerSceneEventSystem();
            }

            cache.AddToken(token);
        }

        public static void GlobalUnsubscribe(Action<ArgsType> action)
        {
            var token = Evt.Unsubscribe(action);
            // A null token means the action was not subscribed, so there is nothing to remove from
            // the cache.
            if(token!=null)
            {
                cache.RemoveToken(token);
            }

        }

        public static void GlobalPublish(ArgsType args)
        {
            try
            {
                Evt.Publish(args);
            }
            catch(Exception ex)
            {
                // The error is logged and GlobalPublish returns normally, so callers never see the
                // exception.
                Logger.DumpError(ex);
            }

        }
    }

    /// <summary>
    /// The same for an event without a payload: one event and one per-scene cache per EventType.
    /// </summary>
    public class OneSceneOnlyEvent<EventType> : CompositeEvent where EventType : CompositeEvent, new()
    {
        protected static PerSceneEventSystem cache;
        protected static EventType evt;
        protected static EventType Evt
        {
            get
            {
                if (evt == null)
                {
                    evt = GlobalEvents.GetEvent<EventType>();
                }

                return evt;
            }
        }

        public static void GlobalSubscribe(Action action)
        {
            // Holds the action strongly and records its token, as the payload version does.
            var token = Evt.Subscribe(action, true);
            if (cache == null)
            {
                cache = new PerSceneEventSystem();
            }

            cache.AddToken(token);
        }

        public static void GlobalUnsubscribe(Action action)
        {
            var token = Evt.Unsubscribe(action);
            if (token != null)
            {
                cache.RemoveToken(token);
            }
        }

        public static void GlobalPublish()
        {
            try
            {
                Evt.Publish();
            }
            catch (Exception ex)
            {
                // The exception is logged here as well, not rethrown.
                Logger.DumpError(ex);
            }
        }
    }
}
