/*
 * Supplies the current event's overall rating, paired with the player's event record found by the
 * rating's eventId. When no overall rating exists it returns an empty context whose HasRating is
 * false.
 */
namespace GARDETOR.GOB.UI.Event.Ratings
{
    public class EventRatingsContextInjector : DataContextInjector<EventRatingsDataContext>
    {
        protected override EventRatingsDataContext GetDataContext()
        {
            var userEventStorage = UserDataMap.Instance.userEventStorage;
            var overallRating = GameEventsController.Get.GetOverallRating();
            if (overallRating == null)
            {
                return new EventRatingsDataContext();
            }

            var userEvent = userEventStorage.GetObjectByKey(overallRating.eventId);

            return new EventRatingsDataContext(overallRating, userEvent);
        }
    }
}
