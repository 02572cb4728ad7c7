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
}
