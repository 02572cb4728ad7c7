using GARDETOR.GOB.UI.StylizedWidgets;
using UnityEngine;

namespace evbenia.UI
{
    /// <summary>
    /// A window's colours: setting DataSource applies its colour style to every IStyleHandler under
    /// the window.
    /// </summary>
    public class WindowStyle
    {
        private readonly Component _root;
        private IStyleDataSource _dataSource;

        public WindowStyle(Component root)
        {
            _root = root;
        }

        public IStyleDataSource DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                if (value == null)
                {
                    return;
                }
                foreach (IStyleHandler handler in _root.GetComponentsInChildren<IStyleHandler>(true))
                {
                    handler.ApplyStyle(value.ColorStyle);
                }
            }
        }
    }
}
