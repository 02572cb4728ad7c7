/*
 * Base for a selectable tab: Init stores the tab data and asks the subclass for its content,
 * selection changes show or hide that content, and Deinit passes teardown on to the content.
 */
using System;
using UnityEngine;

namespace GARDETOR.GOB.UI
{
    public abstract class Tab : MonoBehaviour
    {
        public TabContent Content { get; private set; }

        protected bool _selected;
        protected TabData _data;

        public abstract UIButton Button { get; }

        protected abstract TabContent GetContent();

        public virtual void Init(TabData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // _data is assigned before GetContent so an override can already read it.
            _data = data;
            Content = GetContent();
        }

        public virtual void Deinit()
        {
            // Content stays null until Init has run, so Deinit before Init does nothing.
            if (Content != null)
            {
                Content.Deinit();
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }

            set
            {
                // Assigning the current value again does nothing, so OnSelectionChanged runs only
                // on a real change.
                if (_selected != value)
                {
                    _selected = value;
                    OnSelectionChanged(_selected);
                }
            }
        }

        protected virtual void OnSelectionChanged(bool selected)
        {
            SetContentVisible(_selected);
        }

        private void SetContentVisible(bool visible)
        {
            if (Content != null)
            {
                Content.SetVisible(visible);
            }
        }
    }
}
