/*
 * A buff on the user: its id, template id and expire time.
 */
namespace GARDETOR.GOB
{
    public class UserBuffData
    {
        public int id;
        public int tplId;
        public double expireTime;
    }
}
