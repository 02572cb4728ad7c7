using Core.OptionalNamespace;

public static partial class ElmenexHelpers
{
    /// <summary>
    /// A check that succeeded with true.
    /// </summary>
    public static bool IsValid<E>(Result<E, bool> result)
    {
        return result.IsOk && result.Ok.Value;
    }
}
