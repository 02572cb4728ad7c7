/*
 * Void friend commands keyed by int id; the one event carries an id and a Result over string and
 * int.
 */
using Core.OptionalNamespace;
using System;

public interface IFriendsCommander {

    void InviteFriend(int id);

    void AcceptFriend(int id);

    void RemoveFriend(int id);
    
    void InviteFbFriend(int id);

    void InviteVkFriend(int id);

    event Action<int, Result<string, int>> SocialFriendInvitationSent;
}
