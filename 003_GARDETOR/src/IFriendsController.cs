/*
 * Offers the same events, Refresh, IsMyFriend and Model as IFriendsService, but each command
 * returns a bool with an out error string. The separate Facebook and VK invites are replaced by
 * one InviteSocialFriend that takes a SocialFriendVO.
 */
using System;
using System.Collections.Generic;

public interface IFriendsController
{
	event Action RefreshBegin;

	event Action RefreshEnd;

	event Action ModelUpdated;

	event Action<FriendData> FriendReceived;

	event Action<FriendData> FriendUpdated;

	event Action<int> FriendRemoved;

	event Action<int, Core.OptionalNamespace.Result<string, int>>
		SocialFriendInvitationSent;

	bool InviteFriend(int id, out string error);

	bool AcceptFriend(int id, out string error);

	bool RemoveFriend(int id, out string error);

	bool InviteSocialFriend(SocialFriendVO socialFriend, out string error);

	void Refresh(IngameFriendsSourceType sourceType);

	bool IsMyFriend(int id);

	List<FriendData> Model { get; }
}
