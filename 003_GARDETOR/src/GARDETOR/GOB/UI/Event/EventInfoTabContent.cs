/*
 * Shows the info tab for the player's main event: front and back pictures and the description from
 * the event's decorations, and a caption with a countdown. When a prefab is assigned, it also adds
 * a bonus widget whose button opens the battle bonus window. All of this runs once per Init, and
 * Deinit does nothing.
 */
using PrideRen;
using GARDETOR.ResourceSystem.Universal;
using UnityEngine;

namespace GARDETOR.GOB.UI.Event
{
    public class EventInfoTabContent : TabContent
    {
        [SerializeField]
        private UILabel _eventDescriptionLabel = null;

        [SerializeField]
        private UILabel _eventExpireTimerCaptionLabel = null;

        [SerializeField]
        private RemainingTimeView _eventExpireTimer = null;

        [SerializeField]
        private UITextureFromAssets _frontTexture = null;

        [SerializeField]
        private UITextureFromAssets _backTexture = null;

        [SerializeField]
        private GameObject _gameBonusPrefab = null;

        [SerializeField]
        private Transform _gameBonusContainer = null;

        public override void Init()
        {
            Setup(GameEventsController.Get.GetUserMainEvent());
        }

        public override void Deinit()
        {
        }

        private void Setup(UserEventData userEvent)
        {
            Events currEvent = userEvent.GetEvent();
            EventDecorations dec = currEvent.Decoration; 
            _frontTexture.TextureAssetName = dec.windowFrontPictureAssetName;
            _backTexture.TextureAssetName = dec.windowBackPictureAssetName;
            _eventDescriptionLabel.text = userEvent.GetEvent().Decoration.description;
            _eventExpireTimerCaptionLabel.text = Lang.Text("windows.event.info.expiretimercaption");
            // The countdown target is taken from the user event's ExpireTime.
            _eventExpireTimer.ExpireTime = userEvent.ExpireTime();
            SetupGameBonusWidget();
        }

        private void SetupGameBonusWidget()
        {
            if (_gameBonusPrefab == null)
            {
                return;
            }

            // Each call instantiates a fresh copy under the container. If that copy has a
            // UIButton, its click is hooked to open EventBattleBonusWindow.
            GameObject gameBonus = Instantiate(_gameBonusPrefab, _gameBonusContainer);
            if (gameBonus == null)
            {
                return;
            }
            UIButton button = gameBonus.GetComponent<UIButton>();
            if (button != null)
            {
                EventDelegate.Add(button.onClick, delegate { EventBattleBonusWindow.Show(); });
            }
        }
    }
}
