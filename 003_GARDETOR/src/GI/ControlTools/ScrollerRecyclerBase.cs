using System;
using System.Collections.Generic;
using UnityEngine;

namespace GI.ControlTools
{
    /// <summary>
    /// A list of rows of one height that shows only the rows in its view. It sits on the object a
    /// scroll view moves: its local y is how far the list is scrolled down, and row i lies at
    /// -i * item height. Rows that leave the view give their wrapper back for the rows that enter it.
    /// </summary>
    public class ScrollerRecyclerBase<T> : MonoBehaviour
    {
        [SerializeField]
        private int _itemHeight = 100;
        [SerializeField]
        private int _viewHeight = 400;

        private readonly List<T> _contents = new List<T>();
        private readonly Dictionary<int, ScrollerWrapperBase<T>> _shown = new Dictionary<int, ScrollerWrapperBase<T>>();
        private readonly Stack<ScrollerWrapperBase<T>> _idle = new Stack<ScrollerWrapperBase<T>>();
        private readonly Stack<UIWidget> _idleContainers = new Stack<UIWidget>();
        private Func<ScrollerWrapperBase<T>> _create;
        private Action<ScrollerWrapperBase<T>> _destroy;
        private float _shownPosition;

        public void Init(Func<ScrollerWrapperBase<T>> create, Action<ScrollerWrapperBase<T>> destroy)
        {
            _create = create;
            _destroy = destroy;
        }

        public void Reload(List<T> contents)
        {
            UnloadAll();
            _contents.Clear();
            _contents.AddRange(contents);
            ScrollTo(0);
        }

        /// <summary>
        /// Scrolls so the row is at the top of the view, or as near as the list's end allows.
        /// </summary>
        public void ScrollTo(int index)
        {
            float end = Mathf.Max(0f, _contents.Count * _itemHeight - _viewHeight);
            Vector3 position = transform.localPosition;
            transform.localPosition = new Vector3(position.x, Mathf.Clamp(index * _itemHeight, 0f, end), position.z);
            Refresh();
        }

        /// <summary>
        /// Unloads the rows and destroys every wrapper and container the list made.
        /// </summary>
        public void Deinit()
        {
            UnloadAll();
            _contents.Clear();
            while (_idle.Count > 0)
            {
                _destroy(_idle.Pop());
            }
            while (_idleContainers.Count > 0)
            {
                Destroy(_idleContainers.Pop().gameObject);
            }
        }

        private void LateUpdate()
        {
            if (transform.localPosition.y != _shownPosition)
            {
                Refresh();
            }
        }

        private void Refresh()
        {
            _shownPosition = transform.localPosition.y;
            int first = Mathf.Max(0, Mathf.FloorToInt(_shownPosition / _itemHeight));
            int last = Mathf.Min(_contents.Count, Mathf.CeilToInt((_shownPosition + _viewHeight) / _itemHeight)) - 1;
            foreach (int index in new List<int>(_shown.Keys))
            {
                if (index < first || index > last)
                {
                    Unload(index);
                }
            }
            for (int index = first; index <= last; index++)
            {
                if (!_shown.ContainsKey(index))
                {
                    Load(index);
                }
            }
        }

        private void Load(int index)
        {
            UIWidget container = _idleContainers.Count > 0 ? _idleContainers.Pop() : NewContainer();
            container.gameObject.SetActive(true);
            container.transform.localPosition = new Vector3(0f, -index * _itemHeight, 0f);
            ScrollerWrapperBase<T> wrapper = _idle.Count > 0 ? _idle.Pop() : _create();
            wrapper.transform.SetParent(container.transform, false);
            wrapper.transform.localPosition = Vector3.zero;
            wrapper.gameObject.SetActive(true);
            wrapper.Container = container;
            wrapper.IsLast = index == _contents.Count - 1;
            _shown[index] = wrapper;
            wrapper.OnResetView();
            wrapper.OnLoad(_contents[index]);
        }

        private void Unload(int index)
        {
            ScrollerWrapperBase<T> wrapper = _shown[index];
            _shown.Remove(index);
            wrapper.OnUnload();
            wrapper.gameObject.SetActive(false);
            wrapper.transform.SetParent(transform, false);
            wrapper.Container.gameObject.SetActive(false);
            _idleContainers.Push(wrapper.Container);
            wrapper.Container = null;
            _idle.Push(wrapper);
        }

        private void UnloadAll()
        {
            foreach (int index in new List<int>(_shown.Keys))
            {
                Unload(index);
            }
        }

        private UIWidget NewContainer()
        {
            var container = new GameObject("Row").AddComponent<UIWidget>();
            container.transform.SetParent(transform, false);
            container.height = _itemHeight;
            return container;
        }
    }
}
