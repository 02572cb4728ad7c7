/// <summary>
/// Two carousel scroll axes; Horizontal is zero and therefore the default.
/// </summary>
public enum CarouselScrollDirection
{
    Horizontal,
    Vertical
}
