/*
 * Base for responses that report an error: the error text becomes the exception message and is
 * also kept in Error, alongside the AMF tree of the response.
 */
using System;

using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Exceptions
{
    public class ResponseWithErrorException : Exception
    {
        public readonly string Error;
        public readonly TreeNode AmfData;

        public ResponseWithErrorException(string error, TreeNode amfData) : base(error)
        {
            Error = error;
            AmfData = amfData;
        }
    }
}
