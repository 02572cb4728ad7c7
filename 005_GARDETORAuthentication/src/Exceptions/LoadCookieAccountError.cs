/*
 * Exception type that adds nothing to its base; it carries the error text and the AMF tree of the
 * response.
 */
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Exceptions
{
    public class LoadCookieAccountError : ResponseWithErrorException
    {
        public LoadCookieAccountError(string error, TreeNode amfData)
            : base(error, amfData)
        {
        }
    }
}
