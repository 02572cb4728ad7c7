/*
 * Generic clan action; CanUse returns a Result, and Do's callback defaults to null.
 */
using Core.OptionalNamespace;
using System;

public interface IClanAction<T>
{
    Result<string> CanUse(T data);

    void Do(T data, Action<Result<string, bool>> callback = null);
}
