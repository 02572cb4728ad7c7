/// <summary>
/// A friend from the player's social network, who may be invited into the game.
/// </summary>
public class SocialFriendVO
{
}
