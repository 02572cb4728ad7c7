using System;
using System.Collections.Generic;

/// <summary>
/// Commands return void, so outcomes arrive only through the events declared here.
/// </summary>
public interface IFriendsService
{
	/// <summary>
	/// Event that fires when services begins creating friend's list
	/// </summary>
	event Action RefreshBegin;

	/// <summary>
	/// Event that fires when services successfully have created friend's list
	/// </summary>
	event Action RefreshEnd;

	/// <summary>
	/// Fires, when service updates it's internal friend's model
	/// </summary>
	event Action ModelUpdated;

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
	event Action<int> FriendRemoved;

	/// <summary>
	/// Event, that fires, when invitation of a game friend finishes
	/// </summary>
	event Action<int, Core.OptionalNamespace.Result<string, int>>
		SocialFriendInvitationSent;

	/// <summary>
	///     friend request - outgoing invitation
	/// </summary>
	/// <param name="id">id of outgoing invitation</param>
	void InviteFriend(int id);

	/// <summary>
	///     friend request - incoming invitation to friends
	/// </summary>
	/// <param name="id">id of friend</param>
	void AcceptFriend(int id);

	/// <summary>
	///     delete friend
	/// </summary>
	/// <param name="id">id of outgoing invitation</param>
	void RemoveFriend(int id);

	/// <summary>
	///   Outgoing invitation to Facebook friend.
	/// </summary>
	/// <param name="id">Facebook id of invitation friend
	/// </param >
	void InviteFbFriend(int id);

	/// <summary>
	///   Outgoing invitation to VK friend.
	/// </summary>
	/// <param name="id">VK id of invitation friend</param >
	void InviteVkFriend(int id);

	/// <summary>
	/// update request
	/// </summary>
	/// <param name="sourceType">type of friend</param >
	void Refresh(IngameFriendsSourceType sourceType);

	/// <summary>
	/// Check friend availability by his id.
	/// </summary>
	/// <param name="id">Checking friend id.</param>
	/// <returns>true if a friend is on a friend list; otherwise, false.</returns>
	bool IsMyFriend(int id);

	/// <summary>
	/// Model containing data about player friend
	/// on a particular social network. Includes game friends.
	/// </summary>
	List<FriendData> Model { get; }
}
