namespace GARDETOR.GOB.Codegen
{
    /// <summary>
    /// A member of the user's party; the serializer fills id, online and chatData.
    /// </summary>
    public class PartyMember : DefaultGroupMemberVO
    {
        /// <summary>
        /// Called by the serializer once every field is filled: the slot now holds a member.
        /// </summary>
        public void OnDeserialize()
        {
            IsEmpty = false;
        }
    }
}
