/*
 * Rating settings: title, pictures, timer flag, event id and its finish reward ids; GetMaxPlace
 * finds how far down those rewards reach.
 */
using System.Collections.Generic;

public class UserRatings
{
    public bool visibleTimer;
    public List<int> finishRewards;
    public string noRatingsDescription;
    public int id;
    public int eventId;
    public bool chunked;
    public string title;
    public string picture;
    public string hudAssetName;

    /// <summary>
    /// The last place that its finish rewards reward, 0 without any.
    /// </summary>
    public int GetMaxPlace()
    {
        int maxPlace = 0;
        foreach (EventRewards reward in EventsController.Get.GetEventRewards(finishRewards))
        {
            // For rewards with positionTo 2, 10 and 5 the result is 10; when no rewards come back
            // it stays 0.
            maxPlace = System.Math.Max(maxPlace, reward.positionTo);
        }
        return maxPlace;
    }
}
