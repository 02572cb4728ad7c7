/*
 * Callback signature that receives a Result<string, int>.
 */
using Core.OptionalNamespace;

public delegate void IntDelegate(Result<string, int> result);
