/*
 * Tab button for an event window whose tab data names a title and a content prefab asset. Init
 * runs a data-context injector found on this component's object, then calls the base Init, sets
 * the title and colours the tab. GetContent loads the prefab from Resources and parents a clone
 * under the content root. It injects the same context into the clone and then initializes it.
 * Colours follow selection, and ApplyStyle can retint them; it stores the style and recolours at
 * once.
 */
using GARDETOR.GOB.UI.StylizedWidgets;

using evbenia;
using UnityEngine;

namespace GARDETOR.GOB.UI
{
    /// <summary>
    /// Pairs an EventWindowTabs entry with the content root passed to the base TabData.
    /// </summary>
    public class EventTabData : TabData
    {
        public
            EventTabData( EventWindowTabs tab, Transform contentRoot )
            : base (contentRoot)
        {
            Tab = tab;
        }

        public
            EventWindowTabs 
                Tab { get; private set; }
    }

    public class EventTab : Tab, IStyleHandler
    {
        [SerializeField]
        UILabel                     _title;

        [SerializeField]
        UISprite _background;
        
        [SerializeField]
        UIButton _button;

        /// <summary>
        /// Used for the title in both selected and unselected states; only the background switches
        /// between two colours.
        /// </summary>
        [SerializeField]
        Color activeTextColor;

        [SerializeField]
        Color activeBackgroundColor;

        [SerializeField]
        Color passiveBackgroundColor;

        IColorStyle _colorStyle;

        Event.Ratings.IDataContextInjector _tabContextInjector;
        
        public override UIButton Button
        {
            get
            {
                return _button;
            }
        }

        public override void Init(TabData data)
        {
            // The injector runs before base.Init, and the reference kept here is the one
            // GetContent uses for the content. If none is found, neither injection happens.
            InjectTabDataContext();
            base.Init( data );

            var eventTabData = data as EventTabData;

            // Data of another type logs an error and returns before the title and colours are set.
            if( eventTabData == null )
            {
                Logs.Add( "Invalid EventTabElementData", LoggerLevel.ERROR );
                return;
            }

            _title.text = eventTabData.Tab.title;
            
            Recolor( _selected );
        }

        protected override TabContent GetContent()
        {
            TabContent content = null;

            var eventTabData = _data as EventTabData;

            // Relies on _data being EventTabData, as Init checks; the asset name is the Resources
            // path loaded next.
            var tabContentAssetName = eventTabData.Tab.tabContentAssetName;

            var contentPrefab = Resources.Load<TabContent>( tabContentAssetName );

            // A failed load logs the asset name and returns null content.
            if ( contentPrefab != null )
            {
                content = Instantiate<TabContent>(contentPrefab);
                // Passing false keeps the prefab's local transform values under the new parent,
                // not its world position.
                content.transform.SetParent(eventTabData.ContentRoot, false);
                // Injection runs before content.Init, so the content already has its context when
                // it initializes.
                InjectTabContentDataContext(content);
                content.Init();
            }
            else Logs.AddFormat( "Can't load content prefab: {0}", LoggerLevel.ERROR, tabContentAssetName );
            
            return content;
        }

        protected override void OnSelectionChanged(bool selected)
        {
            base.OnSelectionChanged(selected);
            Recolor( selected );
        }
    

        public void ApplyStyle( IColorStyle colorStyle )
        {
            _colorStyle = colorStyle;

            // Style colour 0 retints the active background and colour 2 the text; the passive
            // background colour is left unchanged.
            var activeColor = _colorStyle.GetColor( 0 );
            var inText = _colorStyle.GetColor( 2 );

            activeBackgroundColor = UIHelpers.RecolorSolid( activeBackgroundColor, activeColor );
            
            activeTextColor = UIHelpers.RecolorSolid( activeTextColor, inText );
            
            Recolor( _selected );
        }


        private void Recolor( bool selected )
        {
            // The selected tab's button is disabled, so the current tab cannot be clicked again.
            _button.isEnabled = !selected;
            _background.color = selected ? activeBackgroundColor : passiveBackgroundColor;
            _title.color = activeTextColor;
        }

        protected Event.Ratings.IDataContextInjector GetContextInjector(Component target)
        {
            // Returns null when the target has no component implementing the injector interface.
            return target.GetComponent<Event.Ratings.IDataContextInjector>();
        }

        void InjectTabDataContext()
        {
            _tabContextInjector = GetContextInjector(this);

            if (_tabContextInjector != null)
                _tabContextInjector.InjectDataContext();
        }

        void InjectTabContentDataContext(TabContent content)
        {
            if (_tabContextInjector != null)
                _tabContextInjector.InjectDataContext(content.gameObject);
        }
    }
}
