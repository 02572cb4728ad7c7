public interface IInteractiveItemHandler
{
    /// <summary>
    /// Called on click and on close for the same item. Reset clears per-item state.
    /// </summary>
    void ApplyOnClick(ArsenalInteractiveItem item);

    /// <summary>
    /// Whether the item stays chosen once the panel closes; if not, the panel clears the previews.
    /// </summary>
    bool ApplyOnClose(ArsenalInteractiveItem item);

    void Reset();
}
