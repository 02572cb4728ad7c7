public interface IInteractiveItemHandler
{
    /// <summary>
    /// Called on click and on close for the same item. Reset clears per-item state.
    /// </summary>
    void ApplyOnClick(ArsenalInteractiveItem item);

    bool ApplyOnClose(ArsenalInteractiveItem item);

    void Reset();
}
