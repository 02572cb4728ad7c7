/// <summary>
/// A spinner record with its spin and refresh costs, top reward, timer and icon.
/// </summary>
public class Spinners
{
    public int id;
    public string title;
    public int spinCost;
    public int refreshCost;
    public int buffTimer;
    public int topReward;
    public int itemSpinnerParams;
    public string finishedSpinnerAtr;
    public string smallIcon;
}
