/*
 * Wraps one rating and the player event it belongs to for the ratings UI. It relays the
 * controller's start and finish notifications for that event as RatingEventStarted and
 * RatingEventFinished. Every instance subscribes to the GameEventsController singleton when
 * constructed, so Dispose must be called to detach it. Incoming events are matched with
 * UserEventData.Equals using 0.01 as the third argument.
 */
namespace GARDETOR.GOB.UI.Event.Ratings
{
    using System;
    using System.Collections.Generic;

    public class EventRatingsDataContext
    {

        public EventRatingsDataContext()
        {
            GameEventsController.Get.EventStarted += HandleEventStarted;
            GameEventsController.Get.EventFinished += HandleEventFinished;
        }

        /// <summary>
        /// Both arguments are required. The parameterless constructor this one chains to leaves
        /// Rating and UserEvent null.
        /// </summary>
        public EventRatingsDataContext(UserRatings rating, UserEventData userEvent)
            : this()
        {
            if (rating == null)
            {
                throw new ArgumentNullException("rating");
            }
            if (userEvent == null)
            {
                throw new ArgumentNullException("userEvent");
            }

            Rating = rating;
            UserEvent = userEvent;
        }

        public UserRatings Rating { get; private set; }

        public UserEventData UserEvent { get; private set; }

        /// <summary>
        /// Needs UserEvent to be set; on a context built without arguments UserEvent is null.
        /// </summary>
        public int EventId
        {
            get { return UserEvent.id; }
        }

        public bool HasRating
        {
            get { return Rating != null; }
        }

        public bool HasTimer
        {
            get { return HasRating && Rating.visibleTimer; }
        }

        /// <summary>
        /// Returns an empty list when there is no rating; otherwise it looks up the rating's
        /// finishRewards ids through EventsController.
        /// </summary>
        public List<EventRewards> GetRewards()
        {
            if (!HasRating)
            {
                return new List<EventRewards>();
            }


            var rewardsIds = Rating.finishRewards;
            var rewards = EventsController.Get.GetEventRewards(rewardsIds);
            return rewards;
        }

        public event Action RatingEventStarted;

        public event Action RatingEventFinished;

        public void Dispose()
        {
            GameEventsController.Get.EventStarted -= HandleEventStarted;
            GameEventsController.Get.EventFinished -= HandleEventFinished;
        }

        private void HandleEventFinished(UserEventData eventData)
        {
            if (UserEventData.Equals(eventData, UserEvent, 0.01))
            {
                OnRatingEventFinished();
            }
        }

        private void HandleEventStarted(UserEventData eventData)
        {
            if (UserEventData.Equals(eventData, UserEvent, 0.01))
            {
                // Replaces the stored event with the restarted one, so later reads such as the
                // tab's ExpireTime use the new data.
                UserEvent = eventData;
                OnRatingEventStarted();
            }
        }

        protected virtual void OnRatingEventStarted()
        {
            var handler = RatingEventStarted;
            if (handler != null)
            {
                handler();
            }
        }

        protected virtual void OnRatingEventFinished()
        {
            var handler = RatingEventFinished;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
