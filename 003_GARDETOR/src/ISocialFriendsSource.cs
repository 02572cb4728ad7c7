/// <summary>
/// Returns a request object for fetching friends from a social source.
/// </summary>
public interface ISocialFriendsSource
{
    SocialFriendsSourceRequest GetFriends();
}
