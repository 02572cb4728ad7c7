/*
 * Entry data for the enter step; a user id of int.MinValue means none was given.
 */
namespace GARDETOR.Authentication.Nodes
{
    public class EnterData
    {
        public int UserId { get; private set; }

        public EnterData()
        {
            UserId = int.MinValue;
        }

        public EnterData(int userId)
        {
            UserId = userId;
        }
    }
}
