/// <summary>
/// A player's statistics as the battle client keeps them.
/// </summary>
public class NetworkPlayerStatData
{
    public int playerId;
}
