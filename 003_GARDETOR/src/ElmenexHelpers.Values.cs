using System.Collections.Generic;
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

    /// <summary>
    /// The value of the key; the type's default when the key is missing.
    /// </summary>
    public static V Extract<K, V>(this Dictionary<K, V> values, K key)
    {
        V value;
        return values.TryGetValue(key, out value) ? value : default(V);
    }
}
