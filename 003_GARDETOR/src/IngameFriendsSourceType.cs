/*
 * Bit flags for friend sources, which can be combined into one value.
 */
using System;

[Flags]
public enum IngameFriendsSourceType
{
    None = 0,
    Clan = 1 << 0,
    InGame = 1 << 1,
    FaceBook = 1 << 2,
    Vkontakte = 1 << 3,
    Nearby = 1 << 4,
    /// <summary>
    /// Because + binds tighter than |, Vkontakte + Nearby is evaluated first as 8 + 16 = 24; the
    /// bits don't overlap, so All is 1 | 2 | 4 | 24 = 31, with every flag set.
    /// </summary>
    All = Clan | InGame | FaceBook | Vkontakte + Nearby
}
