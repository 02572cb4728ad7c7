/// <summary>
/// The rules of the running fight.
/// </summary>
public interface IFightMode
{
    /// <summary>
    /// The chat channel of the player's team.
    /// </summary>
    int GetTeamChannelForChat();
}
