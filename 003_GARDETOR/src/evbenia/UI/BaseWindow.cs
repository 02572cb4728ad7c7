using System;
using System.Collections.Generic;
using UnityEngine;

namespace evbenia.UI
{
    /// <summary>
    /// A window. Create or Load makes it from its prefab under the WindowManager; Show (or Stash)
    /// queues it; when shown it gets OnShow, and Hide or TryHide gives it OnHide and destroys it.
    /// </summary>
    public abstract class BaseWindow : MonoBehaviour
    {
        private const string PrefabFolder = "UI/Windows/";

        public static readonly WindowTypesHash windowTypesHash = new WindowTypesHash();

        public WindowSettings windowParams = new WindowSettings();

        /// <summary>3D objects shown with the window.</summary>
        public List<GameObject> volumetricObjects = new List<GameObject>();

        [SerializeField]
        private UILabel _backButtonLabel;

        /// <summary>A shade inside the window, over its content.</summary>
        [SerializeField]
        protected FaderWidget _nestedFaderWidget;

        private readonly Dictionary<KeyCode, Action> _keyActions = new Dictionary<KeyCode, Action>();
        private ContentWrapperController _contentWrapperController;
        private WindowStyle _style;

        public abstract int type { get; }

        public WindowQueueItem BoundQueueItem { get; internal set; }

        protected BaseWindowShowParams showParams
        {
            get { return BoundQueueItem != null ? BoundQueueItem.UserData : null; }
        }

        public bool NeedFader
        {
            get { return windowParams.needFader; }
            set { windowParams.needFader = value; }
        }

        public bool IsFullScreen
        {
            get { return windowParams.isFullScreen; }
            set { windowParams.isFullScreen = value; }
        }

        public bool AllowTouchOutside
        {
            get { return windowParams.allowTouchOutside; }
            set { windowParams.allowTouchOutside = value; }
        }

        /// <summary>Switches the content panels (NeoContentWrapper) under the window.</summary>
        public ContentWrapperController ContentWrapperController
        {
            get { return _contentWrapperController ?? (_contentWrapperController = new ContentWrapperController(this)); }
        }

        /// <summary>The window's colours, applied to its IStyleHandler widgets.</summary>
        public WindowStyle Style
        {
            get { return _style ?? (_style = new WindowStyle(this)); }
        }

        /// <summary>A window of the type, made from the prefab named like the type.</summary>
        protected static BaseWindow Create(int type)
        {
            return Create(windowTypesHash.GetName(type), type);
        }

        protected static BaseWindow Create(string prefab, int type)
        {
            var window = Load(prefab);
            window.windowParams.WindowType = type;
            return window;
        }

        protected static BaseWindow Load(string prefab)
        {
            var asset = Resources.Load<GameObject>(PrefabFolder + prefab);
            return Instantiate(asset, WindowManager.Get.transform).GetComponent<BaseWindow>();
        }

        /// <summary>Shows the window now, on top; onHidden runs when it is hidden.</summary>
        public void Show(BaseWindowShowParams showParams, Action onHidden = null)
        {
            windowParams.queue = WindowQueueType.New;
            InternalShow(showParams, onHidden);
        }

        /// <summary>Keeps the window waiting until the window queue is shown.</summary>
        public void Stash(BaseWindowShowParams showParams, Action onHidden = null)
        {
            windowParams.queue = WindowQueueType.Stash;
            InternalShow(showParams, onHidden);
        }

        /// <summary>Queues the window as its windowParams say.</summary>
        public void InternalShow(BaseWindowShowParams showParams, Action onHidden = null)
        {
            WindowManager.Get.Enqueue(new WindowQueueItem(this, showParams, onHidden));
        }

        /// <summary>Hides the window if it is shown.</summary>
        public void TryHide()
        {
            if (BoundQueueItem != null && BoundQueueItem.IsShown)
            {
                WindowManager.Get.Hide(this, false);
            }
        }

        /// <summary>Hides the window at once, shown or waiting.</summary>
        public void Hide()
        {
            WindowManager.Get.Hide(this, true);
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnHide(bool forced)
        {
        }

        /// <summary>The window is on top again after swapQueueItem, which was above it, went away.</summary>
        public virtual void OnBecameActive(WindowQueueItem swapQueueItem)
        {
        }

        /// <summary>While the window is shown and on top, the key runs the action.</summary>
        protected void SubscribeToKeyCode(KeyCode key, Action action)
        {
            _keyActions[key] = action;
        }

        protected void SetBackButtonLabel(string text)
        {
            _backButtonLabel.text = text;
        }

        internal void InvokeShow()
        {
            OnShow();
        }

        internal void InvokeHide(bool forced)
        {
            _keyActions.Clear();
            OnHide(forced);
        }

        internal void HandleKeys()
        {
            foreach (var pair in new List<KeyValuePair<KeyCode, Action>>(_keyActions))
            {
                if (Input.GetKeyDown(pair.Key))
                {
                    pair.Value();
                }
            }
        }
    }
}
