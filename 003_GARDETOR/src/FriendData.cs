/// <summary>
/// A friend of the player as the friends service reports them.
/// </summary>
public class FriendData
{
}
