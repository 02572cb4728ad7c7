/// <summary>
/// A perk's record: its id, title, description and icon name.
/// </summary>
public class Perks
{
    public int id;
    public string title;
    public string description;
    public string icon;
}
