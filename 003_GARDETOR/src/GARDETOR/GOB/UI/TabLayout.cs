/*
 * Wires each tab's button to select that tab by index; selecting clears every tab's flag, sets the
 * chosen one and raises Selected, and Deinit tears down every tab.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace GARDETOR.GOB.UI
{
    public class TabLayout : MonoBehaviour
    {
        [SerializeField]
        private UIGrid _grid;

        [SerializeField]
        private List<Tab> _tabs;

        public event Action<Tab> Selected;

        public Tab CurrentTab { get; private set; }

        private void Awake()
        {
            if (_tabs != null)
            {
                InitTabs();
            }
        }

        public void SetTabs(List<Tab> tabs)
        {
            _tabs = tabs;
            foreach (var tab in _tabs)
            {
                // Buttons move under the grid without keeping world position, then the grid lays
                // them out.
                tab.Button.transform.SetParent(_grid.transform, false);
            }
            _grid.Reposition();

            InitTabs();
        }

        private void InitTabs()
        {
            for (int i = 0; i < _tabs.Count; i++)
            {
                // Copying the loop variable gives each click handler its own index instead of the
                // final value of i.
                int index = i;
                // Clearing first stops repeated InitTabs calls from stacking handlers.
                _tabs[i].Button.onClick.Clear();
                EventDelegate.Add(_tabs[i].Button.onClick, () => Select(index));
            }
        }

        public void Select(int index)
        {
            // An out-of-range index falls back to CurrentTab, which the next overload ignores; for
            // example, index 5 with 3 tabs does nothing.
            Tab selectedTab = (index >= 0 && index < _tabs.Count) ? _tabs[index] : CurrentTab;
            Select(selectedTab);
        }

        public void Select(Tab selectedTab)
        {
            if (selectedTab == null || selectedTab == CurrentTab)
            {
                return;
            }

            CurrentTab = selectedTab;
            foreach (var tab in _tabs)
            {
                tab.Selected = false;
            }
            CurrentTab.Selected = true;

            if (Selected != null)
            {
                Selected(CurrentTab);
            }
        }

        public void Deinit()
        {
            for (int i = 0; i < _tabs.Count; i++)
            {
                _tabs[i].Deinit();
            }
        }
    }
}
