namespace PrideRen.StreamSerialization
{
    /// <summary>
    /// Reads a tree of values from a stream and points at one of them.
    /// </summary>
    public interface IStreamParser
    {
        /// <summary>
        /// The value at the read position: null, bool, int, double, string,
        /// <c>List&lt;object&gt;</c> or <c>Dictionary&lt;string, object&gt;</c>. Readers move it to a
        /// child and back.
        /// </summary>
        object Current { get; set; }
    }
}
