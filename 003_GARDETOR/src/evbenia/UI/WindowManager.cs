/*
 * Keeps the windows in two lists: shown ones in the order they appeared, the last on top, and
 * stashed ones waiting in arrival order. Enqueue binds each item to its window and shows it at
 * once or deactivates and stashes it; TryShowQueue moves the oldest stashed window across when no
 * stashed window is shown. Hide takes an item out of either list, destroys its GameObject, runs
 * its callback and tells the window now on top. Each frame the top window handles its subscribed
 * keys.
 */
using System.Collections.Generic;
using UnityEngine;

namespace evbenia.UI
{
    /// <summary>
    /// Holds the windows: those shown (the last one on top) and those stashed until the queue is
    /// shown. The top window gets the keys it subscribed to.
    /// </summary>
    public class WindowManager : MonoBehaviour
    {
        private static WindowManager _instance;

        private readonly List<WindowQueueItem> _shown = new List<WindowQueueItem>();
        private readonly List<WindowQueueItem> _stashed = new List<WindowQueueItem>();

        public static WindowManager Get
        {
            get
            {
                // Unity's null check is also true for a destroyed manager, so a new one is made
                // then.
                if (_instance == null)
                {
                    var go = new GameObject("WindowManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<WindowManager>();
                }
                return _instance;
            }
        }

        public WindowQueueItem TopWindow
        {
            get { return _shown.Count > 0 ? _shown[_shown.Count - 1] : null; }
        }

        /// <summary>Whether a window of the type is shown or stashed.</summary>
        public bool HasWindow(int type)
        {
            return _shown.Exists(i => i.Settings.WindowType == type) || _stashed.Exists(i => i.Settings.WindowType == type);
        }

        public bool WindowOfTypeIsOpen(int type)
        {
            return GetFirstShownWindowOfType(type) != null;
        }

        public bool HasShownWindow(int type)
        {
            return WindowOfTypeIsOpen(type);
        }

        public BaseWindow GetFirstShownWindowOfType(int type)
        {
            var item = _shown.Find(i => i.Settings.WindowType == type);
            return item != null ? item.Window : null;
        }

        /// <summary>The window of the type, shown or stashed.</summary>
        public T FindWindowInstance<T>(int type) where T : BaseWindow
        {
            var item = _shown.Find(i => i.Settings.WindowType == type) ?? _stashed.Find(i => i.Settings.WindowType == type);
            return item != null ? item.Window as T : null;
        }

        public void HideWindowsOfOtherTypes(int type)
        {
            // Copied with ToArray because Hide removes items from _shown inside the loop.
            foreach (var item in _shown.ToArray())
            {
                if (item.Settings.WindowType != type)
                {
                    Hide(item.Window, true);
                }
            }
        }

        public void HideWindowsOfTheseTypes(params int[] types)
        {
            foreach (var item in _shown.ToArray())
            {
                if (System.Array.IndexOf(types, item.Settings.WindowType) >= 0)
                {
                    Hide(item.Window, true);
                }
            }
        }

        /// <summary>Shows the first stashed window, unless a stashed window is shown already.</summary>
        public void TryShowQueue()
        {
            // Hide does not call this, so after a stashed window closes the next one waits for
            // another call.
            if (_stashed.Count > 0 && !_shown.Exists(i => i.Settings.queue == WindowQueueType.Stash))
            {
                var item = _stashed[0];
                _stashed.RemoveAt(0);
                ShowItem(item);
            }
        }

        internal void Enqueue(WindowQueueItem item)
        {
            // Set first so Hide can find a window that is still stashed.
            item.Window.BoundQueueItem = item;
            if (item.Settings.queue == WindowQueueType.Stash)
            {
                item.Window.gameObject.SetActive(false);
                _stashed.Add(item);
            }
            else
            {
                ShowItem(item);
            }
        }

        private void ShowItem(WindowQueueItem item)
        {
            // Added before OnShow runs, so inside OnShow the window is already TopWindow.
            _shown.Add(item);
            item.IsShown = true;
            item.Window.gameObject.SetActive(true);
            item.Window.InvokeShow();
        }

        internal void Hide(BaseWindow window, bool forced)
        {
            var item = window.BoundQueueItem;
            // An item in neither list was hidden before, so a second Hide does nothing.
            if (item == null || (!_stashed.Remove(item) && !_shown.Contains(item)))
            {
                return;
            }
            bool wasTop = item == TopWindow;
            // A stashed item never got OnShow, so it gets no OnHide, only destruction.
            if (item.IsShown)
            {
                item.IsShown = false;
                window.InvokeHide(forced);
                _shown.Remove(item);
            }
            Destroy(window.gameObject);
            item.OnHidden?.Invoke();
            if (wasTop && TopWindow != null)
            {
                // Hiding C over A, B, C gives B OnBecameActive(C); hiding B instead tells no one.
                TopWindow.Window.OnBecameActive(item);
            }
        }

        private void Update()
        {
            // Drops windows destroyed without Hide; they get no OnHide or callback.
            _shown.RemoveAll(i => i.Window == null);
            if (TopWindow != null)
            {
                TopWindow.Window.HandleKeys();
            }
        }
    }
}
