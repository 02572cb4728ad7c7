using System;

/// <summary>
/// I meta content data.
/// </summary>
public interface IMetaContentData
{
    /// <summary>
    /// Gets the parameter.
    /// </summary>
    T GetParameter<T>(int parameterKey);

    /// <summary>
    /// Sets the parameter.
    /// </summary>
    void SetParameter<T>(int parameterKey, T value);

    /// <summary>
    /// Contains the key.
    /// </summary>
    /// <returns><c>true</c>, if the key is contained, <c>false</c> otherwise.</returns>
    /// <param name="parameterKey">Parameter key.</param>
    bool ContainsKey(int parameterKey);

    /// <summary>
    /// Subscribe the specified parameter and callback.
    /// </summary>
    /// <param name="parameter">Parameter.</param>
    /// <param name="callback">Callback.</param>
    void Subscribe<T>(int parameter, Action<T> callback);

    /// <summary>
    /// Unsubscribe the specified parameter and callback.
    /// </summary>
    /// <param name="parameter">Parameter.</param>
    /// <param name="callback">Callback.</param>
    void Unsubscribe<T>(int parameter, Action<T> callback);

    /// <summary>
    /// Gets the unique id.
    /// </summary>
    /// <returns>The unique identifier.</returns>
    int GetUniqueId();
}
