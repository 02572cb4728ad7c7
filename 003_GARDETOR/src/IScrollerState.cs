/// <summary>
/// Represents different states for scrollers.
/// </summary>
public interface IScrollerState
{

    /// <summary>
    /// Called, to cause this state to initialize itself.
    /// </summary>
    /// <param name="carousel">Pointer to the scroller, which is using this state.</param>
    void Init(ScrollerBase carousel);

    /// <summary>
    /// Called, to cause this state to update itself in current scroller.
    /// </summary>
    void Update();

    /// <summary>
    /// Called, to cause this state to deinitialize itself
    /// in current scroller. Development of current state is paused now.
    /// </summary>
    void Deinit();
}
