/*
 * Exception for a file write that lacks space. It keeps the available and required byte counts and
 * the target file.
 */
using System;

namespace GARDETOR.ResourceSystem.Exceptions
{
    public class NotEnoughtSpaceException : Exception
    {
        public long AvailableSpace { get; private set; }
        public long RequiredSpace { get; private set; }
        public string RequestedFile { get; private set; }

        /// <summary>
        /// Example: 500 available and 800 required for 'a.bin' yields a message naming 'a.bin', 500
        /// and 800.
        /// </summary>
        public NotEnoughtSpaceException(long availableSpace, long requiredSpace, string requestedFile)
            : base(string.Format("Not enought space for write to file '{0}'. Avaialable: {1}, required: '{2}'",
                requestedFile, availableSpace, requiredSpace))
        {
            this.AvailableSpace = availableSpace;
            this.RequiredSpace = requiredSpace;
            this.RequestedFile = requestedFile;
        }
    }
}
