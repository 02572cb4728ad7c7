// Stand-in for the Interlace AMF library's AmfArray: an AMF3 array, with its dense (indexed) part and
// its associative (named) part.
using System.Collections.Generic;

namespace Interlace.Amf
{
    public class AmfArray
    {
        public List<object> DenseElements { get; } = new List<object>();

        public Dictionary<string, object> AssociativeElements { get; } = new Dictionary<string, object>();

        /// <summary>A named element; null when missing.</summary>
        public object this[string key]
        {
            get { return AssociativeElements.TryGetValue(key, out var value) ? value : null; }
            set { AssociativeElements[key] = value; }
        }

        public object this[int index]
        {
            get { return DenseElements[index]; }
            set { DenseElements[index] = value; }
        }
    }
}
