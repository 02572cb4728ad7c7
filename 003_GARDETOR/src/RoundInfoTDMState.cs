/// <summary>
/// Round info state that Init binds to its owner controller; each UpdateView puts the slate's
/// ClientScore left and BestScore right, then refreshes lead animations, so Init must run first.
/// </summary>
public class RoundInfoTDMState : IRoundInfoState
{
    private RoundInfoController _owner;
    
    public RoundInfoTDMState()
    {

    }

    public void Init(RoundInfoController owner, IFightMode fightMode)
    {
        _owner = owner;
    }

    public void Clean()
    {

    }

    public void UpdateView(FightStateSlate slate)
    {
        _owner.SetLeftValue (slate.ClientScore);
        _owner.SetRightValue (slate.BestScore);
        _owner.RefreshLeadAnimations ();
    }
}
