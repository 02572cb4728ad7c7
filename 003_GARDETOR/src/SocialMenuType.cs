/// <summary>
/// Social menu filters, with All at 0 and then the five friend sources; these are plain sequential
/// values, not the bit flags of IngameFriendsSourceType.
/// </summary>
public enum SocialMenuType { All, Clan, InGame, FaceBook, Vkontakte, Nearby }
