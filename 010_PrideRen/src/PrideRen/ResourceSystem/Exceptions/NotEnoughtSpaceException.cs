/*
 * Exception reporting that a file could not be written for lack of space. It keeps the available
 * and required space figures and the file name as properties, and also puts all three in its
 * message.
 */
using System;

namespace PrideRen.ResourceSystem.Exceptions
{
    public class NotEnoughtSpaceException : Exception
    {
        public NotEnoughtSpaceException(long availableSpace, long requiredSpace, string requestedFile)
            : base(string.Format("Not enought space for write to file '{0}'. Avaialable: {1}, required: '{2}'", requestedFile, availableSpace, requiredSpace))
        {
            AvailableSpace = availableSpace;
            RequiredSpace = requiredSpace;
            RequestedFile = requestedFile;
        }

        public long AvailableSpace { get; private set; }
        public long RequiredSpace { get; private set; }
        public string RequestedFile { get; private set; }
    }
}
