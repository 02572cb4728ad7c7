using System;

namespace evbenia.UI
{
    /// <summary>
    /// How a window is shown: its type, whether a fader goes behind it, whether it covers the
    /// screen, whether touches outside it reach the windows below, and how it is queued.
    /// </summary>
    [Serializable]
    public class WindowSettings
    {
        public int WindowType;
        public bool needFader = true;
        public bool isFullScreen;
        public bool allowTouchOutside;
        public WindowQueueType queue = WindowQueueType.New;
    }
}
