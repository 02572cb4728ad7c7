/// <summary>
/// The user's friends and friend invites, by the friend's user id.
/// </summary>
public class UserFriendStorage : ObjectStorage<int, UserFriendData>
{
    public UserFriendStorage() : base((key, friend) => friend.id)
    {
    }

    /// <summary>
    /// The friend of the user id, or null.
    /// </summary>
    public UserFriendData GetFriend(int userId)
    {
        return GetObjectByKey(userId);
    }
}
