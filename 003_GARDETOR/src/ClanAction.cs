using System;
using Core.OptionalNamespace;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// A clan action: its check, and the request that does it, whose answer or error goes to Do's
/// callback.
/// </summary>
public class ClanAction<T> : IClanAction<T>
{
    private readonly Func<T, Result<string>> _canUse;
    private readonly Action<T, Action<TreeNode>, Action<string>> _send;

    public ClanAction(Func<T, Result<string>> canUse, Action<T, Action<TreeNode>, Action<string>> send)
    {
        _canUse = canUse;
        _send = send;
    }

    public Result<string> CanUse(T data)
    {
        return _canUse(data);
    }

    public void Do(T data, Action<Result<string, bool>> callback = null)
    {
        _send(data, answer => callback?.Invoke(true), error => callback?.Invoke(error));
    }
}
