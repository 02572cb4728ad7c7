using System.Collections.Generic;
using UnityEngine;

namespace GI.ControlTools
{
    /// <summary>
    /// Fills a recycled list with content and makes its row views from the item prefab.
    /// </summary>
    public abstract class ScrollerContentController<T> : MonoBehaviour
    {
        [SerializeField]
        protected GameObject _itemPrefab;
        [SerializeField]
        private ScrollerRecyclerBase<T> _recycler;

        private T _focused;

        /// <summary>
        /// Readies the list; the content given is scrolled to whenever a list holding it (one that
        /// hashes alike) is loaded.
        /// </summary>
        public void Init(T focused = default(T))
        {
            _focused = focused;
            _recycler.Init(CreateItemContainer, DestroyItemContainer);
        }

        public void Reload(List<T> contents)
        {
            _recycler.Reload(contents);
            if (_focused != null)
            {
                int index = contents.FindIndex(content => content != null && content.GetHashCode() == _focused.GetHashCode());
                if (index >= 0)
                {
                    _recycler.ScrollTo(index);
                }
            }
        }

        public void Deinit()
        {
            _recycler.Deinit();
            _focused = default(T);
        }

        protected abstract ScrollerWrapperBase<T> CreateItemContainer();

        protected abstract void DestroyItemContainer(ScrollerWrapperBase<T> itemContainer);
    }
}
