using System;

/// <summary>
/// Unlike IFriendsService, FriendRemoved here also reports which IngameFriendsSourceType the friend
/// came from.
/// </summary>
public interface IFriendsUpdater
{

    #region EVENTS
    /// <summary>
    /// Fires, when game receives new FriendData object about player friend.
    /// </summary>
    event Action<FriendData> FriendReceived;
    
    /// <summary>
    /// Fires, when game receives new FriendData object about player friend.
    /// </summary>
    event Action<FriendData> FriendUpdated;
    
    /// <summary>
    /// Event, that notifies, that some player friend (identified by friend id)
    /// has been removed from game friend list
    /// </summary>
    event Action<int, IngameFriendsSourceType> FriendRemoved;
    #endregion
}
