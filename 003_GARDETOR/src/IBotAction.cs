using System;

/// <summary>
/// Represents Bot action in current situation.
/// Implementation should send event, when action was completed
/// </summary>
public interface IBotAction {

    #region FIELDS

    /// <summary>
    /// Is invoked, when action was completed
    /// </summary>
    event Action<IBotAction> Completed;

    /// <summary>
    /// Holds description of action state
    /// </summary>
    BotDataContainer BotDataContainer { get; }

    #endregion



    // Methods:

    #region METHODS

    /// <summary>
    /// Called, the first time this action is applied
    /// </summary>
    void Init();

    /// <summary>
    /// Called every frame for update
    /// </summary>
    /// <param name="deltaTime">The time in seconds since the last update</param>
    void Update(float deltaTime);

    /// <summary>
    /// Called, when the action becomes useless
    /// and the controller is going to remove this action from queue soon
    /// </summary>
    void DeInit();

    #endregion
}
