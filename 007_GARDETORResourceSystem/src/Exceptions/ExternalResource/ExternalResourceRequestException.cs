/*
 * Exception that can carry a failed request's address, version and resource type next to the inner
 * cause; only one constructor fills those fields.
 */
using System;

namespace GARDETOR.ResourceSystem.Exceptions.ExternalResource
{
    public class ExternalResourceRequestException : Exception
    {
        public readonly string Address;
        public readonly uint Version;
        public readonly Type ResourceType;


        public ExternalResourceRequestException()
        { }

        /// <summary>
        /// Uses a fixed message, so callers read request details from the fields; the other
        /// constructors leave them null and zero.
        /// </summary>
        public ExternalResourceRequestException(string adress, uint version, Type resourceType, Exception inner)
            : base("ExternalResourceRequest fail", inner)
        {
            Address = adress;
            Version = version;
            ResourceType = resourceType;
        }

        public ExternalResourceRequestException(string message) : base(message)
        { }

        public ExternalResourceRequestException(string message, Exception inner) : base(message, inner)
        { }
    }
}
