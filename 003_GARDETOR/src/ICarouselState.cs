/// <summary>
/// Represents different states of the carousel
/// </summary>
public interface ICarouselState {

    #region METHODS

    /// <summary>
    /// Called, to cause this state to initialize itself
    /// </summary>
    /// <param name="carousel">Pointer to carousel, which is using this state</param>
    void Init(HorizontalCarousel carousel);

    /// <summary>
    /// Called, to cause this state to update itself in current carousel
    /// </summary>
    void Update();

    /// <summary>
    /// Called, to cause this state to deinitialize itself
    /// in current carousel. Development of current state is paused now
    /// </summary>
    void Deinit();

    #endregion

}
