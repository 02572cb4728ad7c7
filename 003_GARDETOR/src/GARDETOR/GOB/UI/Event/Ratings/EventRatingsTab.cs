/*
 * Event tab that shows a countdown to the event's end when the injected rating has a visible
 * timer. Init subscribes to the data context's start and finish notifications and sets the timer.
 * Deinit unsubscribes and disposes the context, so DataContext must be injected before Init. A
 * finish hides the timer, and a restart re-evaluates and resets it.
 */
namespace GARDETOR.GOB.UI.Event.Ratings
{
    using UnityEngine;

    public class EventRatingsTab : EventTab, IDataContextHandler<EventRatingsDataContext>
    {
        [SerializeField]
        private RemainingTimeView _expireTimer;

        /// <summary>
        /// Инициализация таба
        /// </summary>
        /// <param name="data">Данные, которые загружаются в таб</param>
        public override void Init(TabData data)
        {
            base.Init(data);

            DataContext.RatingEventStarted += HandleRatingEventStarted;
            DataContext.RatingEventFinished += HandleRatingEventFinished;

            SetTimerText();
        }

        /// <summary>
        /// Деинициализация таба
        /// </summary>
        public override void Deinit()
        {
            base.Deinit();

            DataContext.RatingEventStarted -= HandleRatingEventStarted;
            DataContext.RatingEventFinished -= HandleRatingEventFinished;

            DataContext.Dispose();
        }

        [ContextMenu("HandleRatingEventFinished")]
        private void HandleRatingEventFinished()
        {
            _expireTimer.SafeSetActive(false);
        }

        [ContextMenu("HandleRatingEventStarted")]
        private void HandleRatingEventStarted()
        {
            // On restart both visibility and ExpireTime are refreshed from the new event data.
            SetTimerText();
        }
        
        /// <summary>
        /// Shows the timer only when the context has a rating with visibleTimer set. It returns
        /// that state so the caller sets ExpireTime only for a shown timer.
        /// </summary>
        private bool TrySetTimerActive()
        {
            var hasTimer = DataContext.HasTimer;
            _expireTimer.SafeSetActive(hasTimer);
            return hasTimer;
        }

        private void SetTimerText()
        {
            if (TrySetTimerActive())
            {
                _expireTimer.ExpireTime = DataContext.UserEvent.ExpireTime();
            }
        }
        
        public EventRatingsDataContext DataContext { get; set; }
    }
}
