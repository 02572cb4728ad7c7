/// <summary>
/// The scores of a running fight.
/// </summary>
public class FightStateSlate
{
    public int ClientScore;
    public int BestScore;
}
