using Core.OptionalNamespace;
using System;

public interface IClanAction
{
    /// <summary>
    /// Check CanUse before Do. A failed Result carries a string.
    /// </summary>
    Result<string, bool> CanUse();

    /// <summary>
    /// The callback defaults to null, so callers that ignore the outcome may omit it.
    /// </summary>
    void Do(Action<Result<string, bool>> callback = null);
}
