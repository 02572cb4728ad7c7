/// <summary>
/// Holds a text under an id and a code.
/// </summary>
public class LangTemplates
{
    public int id;
    public string code;
    public string text;
}
