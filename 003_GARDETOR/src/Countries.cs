/// <summary>
/// Content record for a country: its code, display title and flag picture.
/// </summary>
public class Countries
{
    public int id;
    public string code;
    public string title;
    public string flagPicture;
}
