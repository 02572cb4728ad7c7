namespace PrideRen.StreamSerialization
{
    /// <summary>
    /// A serializer's cursor inside the container it is writing or reading: the key of the field
    /// at hand, or the element index when the container is a list.
    /// </summary>
    public class Buffer
    {
        public KeyString key;
        public int index;

        /// <summary>
        /// True while the cursor names a key rather than a list index.
        /// </summary>
        public bool IdIsKey
        {
            get { return !key.IsEmpty(); }
        }

        public struct KeyString
        {
            private string _value;

            public bool IsEmpty()
            {
                return _value == null;
            }

            public void Set(string value)
            {
                _value = value;
            }

            public bool IsEqual(string value)
            {
                return _value == value;
            }

            public override string ToString()
            {
                return _value;
            }
        }
    }
}
