using System.Collections.Generic;

namespace PrideRen.LauncherService
{
    /// <summary>
    /// A named-value map sent as one AMF object.
    /// </summary>
    public class AmfPayload<T> : Dictionary<string, T>
    {
        public AmfPayload(IDictionary<string, T> payload) : base(payload)
        {
        }

        public AmfPayload()
        {
        }
    }
}
