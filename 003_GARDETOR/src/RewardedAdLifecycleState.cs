/// <summary>
/// Two rewarded ad lifecycle points: Start as 0 and Finish as 1.
/// </summary>
public enum RewardedAdLifecycleState
{
    Start,
    Finish
}
