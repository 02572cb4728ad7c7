/*
 * Reads per-field validation messages and an overall result from an AMF tree node.
 */
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Info
{
    public class FieldCheckInfo
    {
        public bool status;

        public string nickError;
        public string emailError;
        public string passwordError;

        public static FieldCheckInfo Create(TreeNode amf)
        {
            Logs.Add("Create FieldCheckInfo from amf", amf, LoggerLevel.WARNING);

            var info = new FieldCheckInfo();
            info.nickError = amf.ExtractString("nick", null);
            info.emailError = amf.ExtractString("email", null);
            info.passwordError = amf.ExtractString("password", null);
            // The check passes only if status is true or absent and none of the nick, email or
            // password messages is present. For example, status true together with an email
            // message gives false.
            info.status = amf.ExtractBool("status", true)
                          && info.nickError == null
                          && info.emailError == null
                          && info.passwordError == null;

            return info;
        }
    }
}
