/*
 * Hands out one observable seen-flag per notification target, made on first request from the
 * comma-separated list kept under seenNotifications in the user's custom data. The flags live in a
 * dictionary that is emptied on every UserInfoLoadedEvent, so the next request reads the stored
 * list again. Changing any flag raises a dirty bit that all flags share, and Flush writes the keys
 * of every true flag back as one comma-joined string, then clears the bit.
 */
using System;
using System.Collections.Generic;

namespace GameContent.Scripts.controllers.uinotifications
{
    /// <summary>
    /// The UI's "seen" marks (a video watched, ...): each target's mark is an observable flag, and
    /// the marks set are kept in the user's custom data when flushed (and read again for a new
    /// user).
    /// </summary>
    public class UINotificationController : INotificationHub
    {
        private const string SeenKey = "seenNotifications";

        private static readonly UINotificationController _instance = new UINotificationController();

        private readonly Dictionary<string, Mark> _marks = new Dictionary<string, Mark>();
        private bool _dirty;

        private UINotificationController()
        {
            // With the dictionary emptied, flags made for an earlier user are not handed out
            // again, and each key is read again from the stored list.
            PrideRen.EventModel.GlobalEvents.GetEvent<UserInfoLoadedEvent>().Subscribe(() => _marks.Clear(), true);
        }

        public static UINotificationController Get()
        {
            return _instance;
        }

        public INotificationHub NotificationHub
        {
            get { return this; }
        }

        public IObservableElement<bool> HasNotification<T>(T notificationTarget)
        {
            var video = notificationTarget as PlayItem;
            // A PlayItem with VideoId 7 gets the key "video.7". Any other target gets its type
            // name, a dot and its ToString text, so an int 5 gets "Int32.5".
            string key = video != null ? "video." + video.VideoId : typeof(T).Name + "." + notificationTarget;
            Mark mark;
            if (!_marks.TryGetValue(key, out mark))
            {
                string seen = CustomDataController.Get.GetValue(SeenKey);
                // A key counts as seen only if it equals one whole comma-separated entry of the
                // stored string. With nothing stored, the flag starts false.
                mark = _marks[key] = new Mark(this, seen != null && Array.IndexOf(seen.Split(','), key) >= 0);
            }
            return mark;
        }

        /// <summary>
        /// Stores the marks set, if any changed since the last flush.
        /// </summary>
        public void Flush()
        {
            if (!_dirty)
            {
                return;
            }
            // The dirty bit is cleared before the write, so a flag that changes later sets it
            // again.
            _dirty = false;
            var seen = new List<string>();
            // Only flags requested since the last clear are written, and the stored string is
            // replaced, not merged.
            foreach (var pair in _marks)
            {
                if (pair.Value.Get())
                {
                    seen.Add(pair.Key);
                }
            }
            CustomDataController.Get.SetValue(SeenKey, string.Join(",", seen));
        }

        private class Mark : IObservableElement<bool>
        {
            private readonly UINotificationController _owner;
            private bool _value;
            private event Action<bool> Changed;

            public Mark(UINotificationController owner, bool value)
            {
                _owner = owner;
                _value = value;
            }

            public bool Get()
            {
                return _value;
            }

            public void Set(bool value)
            {
                // Setting the value a flag already holds neither dirties the owner nor notifies
                // observers.
                if (_value != value)
                {
                    _value = value;
                    _owner._dirty = true;
                    // Observers are called at once, with the new value.
                    Changed?.Invoke(value);
                }
            }

            public void Subscribe(Action<bool> observer)
            {
                Changed += observer;
            }

            public void Unsubscribe(Action<bool> observer)
            {
                Changed -= observer;
            }
        }
    }
}
