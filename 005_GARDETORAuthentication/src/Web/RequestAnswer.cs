/*
 * Result of one server request: either an Error or the converted Data, with the parsed reply kept
 * in both cases.
 */
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Web
{
    public class RequestAnswer<T>
    {
        public string Error;
        public T Data;
        public TreeNode ResponseData;

        public bool NoError
        {
            get { return string.IsNullOrEmpty(Error); }
        }
    }
}
