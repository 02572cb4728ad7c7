using UnityEngine;

namespace GI.ControlTools
{
    /// <summary>
    /// The view of one row of a recycled list. The recycler puts it in the container of the row it
    /// shows, resets its view and loads it with the row's content; it is unloaded when the row
    /// leaves the view and may come back for another row.
    /// </summary>
    public abstract class ScrollerWrapperBase<T> : MonoBehaviour
    {
        public T Content { get; private set; }

        /// <summary>
        /// The widget that stands in the list where the row is.
        /// </summary>
        public UIWidget Container { get; internal set; }

        public bool IsLast { get; internal set; }

        public virtual void OnLoad(T content)
        {
            Content = content;
        }

        public virtual void OnUnload()
        {
            Content = default(T);
        }

        public virtual void OnResetView()
        {
        }

        protected virtual void OnActionButtonClicked()
        {
        }

        private void OnClick()
        {
            OnActionButtonClicked();
        }
    }
}
