/*
 * Shows the main event's window. On show it looks up each tab id the event's decorations list and
 * keeps the tabs that exist and whose visibility condition holds. It sorts them by order,
 * instantiates each tab's prefab under the layout, applies the decorations' colour style and
 * selects the first tab. Hiding deinitialises the layout.
 */
using System.Linq;
using UnityEngine;

using evbenia.UI;

namespace GARDETOR.GOB.UI.Event
{
    /// <summary>
    /// The main event's window: the tabs that the event's decorations list, visible ones in their
    /// order, the first selected.
    /// </summary>
    public class EventWindow : EventWindowBase
    {
        [SerializeField]
        private TabLayout _tabLayout;

        [SerializeField]
        private Transform _contentRoot;

        public static int windowType = windowTypesHash.GetHash("EventWindow");
        public override int type { get { return windowType; } }

        public static void Show()
        {
            Create(windowType).Show(new BaseWindowShowParams(), null);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // With no decorations the window shows without tabs or style.
            if (_eventDecorations == null)
            {
                return;
            }

            var tabs = _eventDecorations.eventWindowTabs
                .Select(id => ContentMap.Instance.eventWindowTabs.GetObjectByKey(id))
                .Where(tab => tab != null && ElmenexHelpers.IsConditionValid(tab.visibleCondition))
                .OrderBy(tab => tab.order)
                .Select(CreateTab)
                .ToList();
            _tabLayout.SetTabs(tabs);
            Style.DataSource = EventStyleFactory.CreateStyleDataSource(_eventDecorations);
            _tabLayout.Select(0);
        }

        protected override void OnHide(bool skipAnimation = false)
        {
            base.OnHide(skipAnimation);
            _tabLayout.Deinit();
        }

        private Tab CreateTab(EventWindowTabs record)
        {
            // The prefab is loaded from Resources by the record's asset name and parented to the
            // layout; every tab gets the same content root.
            var tab = Instantiate(Resources.Load<Tab>(record.tabAssetName), _tabLayout.transform);
            tab.Init(new EventTabData(record, _contentRoot));
            return tab;
        }
    }
}
