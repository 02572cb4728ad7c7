/*
 * Callback type taking a Result over a string and a SocialFriendVO list.
 */
using Core.OptionalNamespace;
using System.Collections.Generic;

public delegate void FriendListDelegate(
    Result<string, List<SocialFriendVO>> result);
