/*
 * Response error for account creation that keeps the error text and the AMF tree of the response
 * through its base class.
 */
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Exceptions
{
    public class CreateAccountException : ResponseWithErrorException
    {
        public CreateAccountException(string error, TreeNode amfData) : base(error, amfData)
        {
        }
    }
}
