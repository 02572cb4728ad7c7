public class UserFriendData
{
    public int id;
    public bool online;
    public double createTime;
    public string pending;
    public string fightId;
    public GARDETOR.GOB.Codegen.ChatDataVO chatData;

    public enum FriendPendingStatus
    {
        Confirmed,
        PendingMyApproval,
        PendingFriendApproval
    }

    /// <summary>
    /// From the server's pending: empty once both agreed, "in" while the user is to answer the
    /// friend's invite, otherwise waiting for the friend.
    /// </summary>
    public FriendPendingStatus Pending
    {
        get
        {
            if (string.IsNullOrEmpty(pending))
            {
                return FriendPendingStatus.Confirmed;
            }
            return pending == "in" ? FriendPendingStatus.PendingMyApproval : FriendPendingStatus.PendingFriendApproval;
        }
    }

    /// <summary>
    /// Called by the serializer once every field is filled.
    /// </summary>
    public void OnDeserialize()
    {
    }
}
