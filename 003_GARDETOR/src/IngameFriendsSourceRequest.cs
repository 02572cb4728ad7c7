using System.Collections.Generic;
using GARDETOR.AsyncRequests.Generic;

/// <summary>
/// Gets the friends of one in-game source (IIngameFriendsSource).
/// </summary>
public class IngameFriendsSourceRequest : AsyncRequest<List<FriendData>>
{
}
