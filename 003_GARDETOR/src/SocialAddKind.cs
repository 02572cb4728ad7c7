/// <summary>
/// Ways to add a social contact: FaceBook, Vkontakte or Id.
/// </summary>
public enum SocialAddKind
{
    FaceBook,
    Vkontakte,
    Id,
}
