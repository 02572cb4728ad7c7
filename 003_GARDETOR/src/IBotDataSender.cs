using System.Collections.Generic;

/// <summary>
/// Sends map bots data to a analytics service
/// </summary>
public interface IBotDataSender {

    #region METHODS

    /// <summary>
    /// Sends the data
    /// </summary>
    /// <param name="buildId">Unique increasing build identifier</param>
    /// <param name="data">Dictionary containing of bot state description with appropriate states</param>
    void SendData(string buildId, Dictionary<string, BotDataContainer> data);

    #endregion
}
