/// <summary>
/// How the round info widget shows the score of one fight mode.
/// </summary>
public interface IRoundInfoState
{
    void Init(RoundInfoController owner, IFightMode fightMode);

    void Clean();

    void UpdateView(FightStateSlate slate);
}
