namespace GARDETOR.GOB.Codegen
{
    /// <summary>
    /// A member of the user's party; the serializer fills id, online and chatData.
    /// </summary>
    public class PartyMember : DefaultGroupMemberVO
    {
        public PartyMember()
        {
        }

        /// <summary>
        /// The user as a member.
        /// </summary>
        public PartyMember(UserData user) : base(user)
        {
        }

        /// <summary>
        /// Called by the serializer once every field is filled: the slot now holds a member.
        /// </summary>
        public void OnDeserialize()
        {
            IsEmpty = false;
        }
    }
}
