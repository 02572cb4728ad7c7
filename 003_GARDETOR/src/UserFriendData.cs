public class UserFriendData
{
    public int id;
    public bool online;
    public double createTime;
    public string pending;
    public string fightId;
    public GARDETOR.GOB.Codegen.ChatDataVO chatData;

    /// <summary>
    /// Called by the serializer once every field is filled.
    /// </summary>
    public void OnDeserialize()
    {
    }
}
