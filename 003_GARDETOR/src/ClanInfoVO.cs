/// <summary>
/// A clan as the clan search lists it.
/// </summary>
public class ClanInfoVO : ClanData
{
}
