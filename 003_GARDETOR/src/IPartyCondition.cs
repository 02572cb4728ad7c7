/// <summary>
/// Tells whether to perform particular action or not.
/// </summary>
public interface IPartyCondition
{
    /// <summary>
    /// Evaluated on each call. Implementations decide whether the action runs.
    /// </summary>
    bool Evaluate();
}
