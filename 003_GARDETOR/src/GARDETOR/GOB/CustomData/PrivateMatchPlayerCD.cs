namespace GARDETOR.GOB.CustomData
{
    public class PrivateMatchPlayerCD
    {
        public string id;
        public int userId;
        public int teamId;

        /// <summary>
        /// Called by the serializer once every field is filled.
        /// </summary>
        public void OnDeserialize()
        {
        }
    }
}
