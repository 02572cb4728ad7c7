/// <summary>
/// Friend source tagged with its IngameFriendsSourceType; GetFriends returns an
/// IngameFriendsSourceRequest.
/// </summary>
public interface IIngameFriendsSource
{
	IngameFriendsSourceType SourceType { get; }

	IngameFriendsSourceRequest GetFriends();
}
