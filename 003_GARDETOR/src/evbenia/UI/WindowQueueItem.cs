using System;

namespace evbenia.UI
{
    /// <summary>
    /// A window in the WindowManager's queue, with the settings and the show params it was queued
    /// with.
    /// </summary>
    public class WindowQueueItem
    {
        public WindowQueueItem(BaseWindow window, BaseWindowShowParams userData, Action onHidden)
        {
            Window = window;
            UserData = userData;
            OnHidden = onHidden;
            Settings = window.windowParams;
            Settings.WindowType = window.type;
        }

        public BaseWindow Window { get; private set; }

        public WindowSettings Settings { get; private set; }

        public BaseWindowShowParams UserData { get; private set; }

        public bool IsShown { get; internal set; }

        internal Action OnHidden { get; private set; }
    }
}
