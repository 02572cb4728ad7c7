using System;

/// <summary>
/// Storage allows to track history ussage
/// loading from cloud 
/// resending to cloud - queue
/// 
/// can be subscribed to alter value
/// 
/// provides last sesion state save
/// on load last, dirty values are flushed
/// </summary>
public interface IHistoryStorage {

    /// <summary>
    /// Will be complete when value recived from cloud.
    /// It sends request to cloud at start when value is 0
    /// </summary>
    void LoadHistory(Action onComplete = null);

    /// <summary>
    /// Adds subscription at element and set it to default value.
    /// If value missed - send the request.
    /// If value is 0 then LoadHistory was not called.
    /// For supporting compatibility.
    /// </summary>
    /// <param name="categoryId">The category id.</param>
    /// <param name="elementHash">The element hash.</param>
    IObservableElement<bool> GetHistoryElement(int categoryId, string elementHash);

    /// <summary>
    /// If some values are dirty, then it sends it to cloud
    /// </summary>
    void FlushHistory(Action onComplete = null);
}
