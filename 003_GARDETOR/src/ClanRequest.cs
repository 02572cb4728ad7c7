public class ClanRequest
{
    public double createTime;
    public GARDETOR.GOB.Codegen.ChatDataVO chatData;
    public int id;
    public int baseRating;
    public string description;

    /// <summary>
    /// Called by the serializer once every field is filled.
    /// </summary>
    public void OnDeserialize()
    {
    }
}
