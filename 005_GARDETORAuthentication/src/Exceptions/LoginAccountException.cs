/*
 * Response error that adds nothing to its base and keeps the error text and AMF tree of the
 * response.
 */
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Exceptions
{
    public class LoginAccountException : ResponseWithErrorException
    {
        public LoginAccountException(string error, TreeNode amfData)
            : base(error, amfData)
        {
        }
    }
}
