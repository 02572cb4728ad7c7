/*
 * Base for event windows. On show it takes the current decorations and event id from the
 * GameEventsController singleton and subscribes to EventFinished. If decorations are missing it
 * closes itself instead. On hide it unsubscribes, and a finish notification whose id equals the
 * stored one hides the window.
 */
namespace GARDETOR.GOB.UI.Event
{
    /// <summary>
    /// Базовый класс окон событий
    /// </summary>
    public abstract class EventWindowBase : evbenia.UI.BaseWindow
    {
        protected int _currentEventId;
        protected EventDecorations _eventDecorations;

        protected override void OnShow()
        {
            base.OnShow();
            _eventDecorations = GameEventsController.Get.Decorations;
            // Returning before the subscription means a failed show leaves no handler attached.
            if (_eventDecorations == null)
            {
                Logs.Add("Can't show EventWindow, event decorations are null", LoggerLevel.ERROR);
                TryHide();
                return;
            }
            _currentEventId = GameEventsController.Get.Event.id;
            GameEventsController.Get.EventFinished += HandleEventFinished;
        }

        protected override void OnHide(bool skipAnimation = false)
        {
            base.OnHide(skipAnimation);
            GameEventsController.Get.EventFinished -= HandleEventFinished;
        }

        private void HandleEventFinished(UserEventData finishedEvent)
        {
            if (finishedEvent.id == _currentEventId)
            {
                TryHide();
            }
        }
    }
}
