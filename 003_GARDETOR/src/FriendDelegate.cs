/*
 * Callback type whose single argument is a Result over string and SocialFriendVO.
 */
using Core.OptionalNamespace;

public delegate void FriendDelegate(
   Result<string, SocialFriendVO> result);
