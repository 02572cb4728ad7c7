/// <summary>
/// Tooltip state machine: it swaps states, applies changes at a normalized time and returns named
/// parameters as objects.
/// </summary>
public interface ITooltipMachine
{
    void ChangeState(ITooltipState state);
    void ApplyChanges(float normalizedTime);

    object GetParameter(string parameterName);
}
