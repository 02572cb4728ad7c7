using System;

/// <summary>
/// The interface allows to observe an element value setup.
/// </summary>
/// <typeparam name="T">Element type.</typeparam>
public interface IObservableElement
    <T>
{
    /// <summary>
    /// Sets the element in question.
    /// </summary>
    /// <param name="value">Value.</param>
    void Set(T value);

    /// <summary>
    /// Gets the value of element in question.
    /// </summary>
    /// <returns>The element's value.</returns>
    T Get();

    /// <summary>
    /// Subscribe the specified observer for element updates.
    /// </summary>
    /// <param name="observer">Observer.</param>
    void Subscribe(Action<T> observer);

    /// <summary>
    /// Unsubscribe the specified observer for element updates.
    /// </summary>
    /// <param name="observer">Observer.</param>
    void Unsubscribe(Action<T> observer);
}
