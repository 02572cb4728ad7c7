/*
 * Response error carrying the error text and AMF data of the response, with no members of its own.
 */
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Exceptions
{
    public class EnterException : ResponseWithErrorException
    {
        public EnterException(string error, TreeNode amfData) : base(error, amfData)
        {
        }
    }
}
