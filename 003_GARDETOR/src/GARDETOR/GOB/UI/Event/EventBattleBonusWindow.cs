/*
 * Shows a dialog with two localized titles and a bonus widget cloned from a prefab. Show builds
 * empty params and passes them to the window returned by Create. OnShow fills the texts, binds
 * both buttons to one close handler and creates the clone under the parent widget. OnHide unbinds
 * the buttons and destroys the clone, so each show and hide pair creates and removes one instance.
 */
using System;
using UnityEngine;

using evbenia;
using evbenia.UI;
using GARDETOR.GOB;

namespace GARDETOR.GOB.UI.Event
{
    public sealed class EventBattleBonusWindowParams : BaseWindowShowParams
    {
        public EventBattleBonusWindowParams () : base ()
        {
            
        }
    }
    
    public class EventBattleBonusWindow : BaseWindow
    {
        [SerializeField]
        private UILabel _mainTitle;
        
        [SerializeField]
        private UILabel _subTitle;
        
        [SerializeField]
        private FastAndFuriousButton _exitButton;

        [SerializeField]
        private FastAndFuriousButton _mainButton;
        
        [SerializeField]
        private UIWidget _battleBonusParent;

        [SerializeField]
        private GameObject _battleBonusWidgetPrefab;
        
        private GameObject _battleBonusWidget;

        /// <summary>
        /// The hash of the window name is computed once for the type; type returns it, and Show
        /// passes it to Create.
        /// </summary>
        public static int windowType = windowTypesHash.GetHash("EventBattleBonusWindow");
        public override int type { get { return windowType; } }

        
        public static void Show()
        {
            var showParams = new EventBattleBonusWindowParams();
            
            Create(windowType).Show(showParams, null);
        }
        

        protected override void OnShow()
        {
            base.OnShow ();

            _mainTitle.text = Lang.Text("windows.event.battlebonus.maintitle");

            _subTitle.text = Lang.Text("windows.event.battlebonus.subtitle");
            
            _mainButton.Title = Lang.Text("windows.event.battlebonus.mainButton");
            
            // Both buttons use the same handler, so the main button only closes the window.
            _exitButton.Click = OnExitClicked;
            _mainButton.Click = OnExitClicked;
            
           InstantiateBonus();

        }

        protected override void OnHide( bool skipAnimation = false )
        {
            base.OnHide (skipAnimation);
            
            // Clearing the handlers undoes the assignment made in OnShow, so no click reaches this
            // window while it is hidden.
            _exitButton.Click = null;
            _mainButton.Click = null;

            // The clone made by InstantiateBonus is destroyed on every hide, so the next OnShow
            // creates a fresh one.
            if (_battleBonusWidget != null)
            {
                UnityEngine.Object.Destroy(_battleBonusWidget.gameObject);
            }
        }
        
        private void InstantiateBonus()
        {
            // With no prefab assigned, no bonus widget is created.
            if (_battleBonusWidgetPrefab != null)
            {
                _battleBonusWidget = MonoBehaviour.Instantiate<GameObject>(_battleBonusWidgetPrefab, _battleBonusParent.transform);
                // Zeroing the local position puts the clone at the parent's origin, whatever
                // offset the prefab itself carries.
                _battleBonusWidget.transform.localPosition = Vector3.zero;
            }
        }
        
        private void OnExitClicked()
        {
            TryHide();
        }
    }
}
