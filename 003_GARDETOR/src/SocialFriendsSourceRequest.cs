using System.Collections.Generic;
using GARDETOR.AsyncRequests.Generic;

/// <summary>
/// Gets the friends of a social network (ISocialFriendsSource).
/// </summary>
public class SocialFriendsSourceRequest : AsyncRequest<List<SocialFriendVO>>
{
}
