/*
 * Callback type whose single argument is a Result over string and bool.
 */
using Core.OptionalNamespace;

public delegate void BoolDelegate(Result<string, bool> result);
