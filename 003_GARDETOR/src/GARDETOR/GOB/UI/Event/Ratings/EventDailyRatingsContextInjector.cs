/*
 * Supplies the current event's daily rating, paired with the player's event record found by the
 * rating's eventId. When no daily rating exists it returns an empty context whose HasRating is
 * false.
 */
namespace GARDETOR.GOB.UI.Event.Ratings
{
    public class EventDailyRatingsContextInjector : DataContextInjector<EventRatingsDataContext>
    {
        protected override EventRatingsDataContext GetDataContext()
        {
            var userEventStorage = UserDataMap.Instance.userEventStorage;
            var dailyRating = GameEventsController.Get.GetDailyRating();
            if (dailyRating == null)
            {
                return new EventRatingsDataContext();
            }

            var userEvent = userEventStorage.GetObjectByKey(dailyRating.eventId);

            return new EventRatingsDataContext(dailyRating, userEvent);
        }
    }
}
