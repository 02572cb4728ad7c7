/// <summary>
/// One rating row: chunk, player chat data, value, position.
/// </summary>
public class UserRatingsItem
{
    public string chunk;
    public GARDETOR.GOB.Codegen.ChatDataVO miniData;
    public int value;
    public int position;
}
