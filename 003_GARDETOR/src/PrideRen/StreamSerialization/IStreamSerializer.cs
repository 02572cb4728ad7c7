using System;

namespace PrideRen.StreamSerialization
{
    /// <summary>
    /// Writes and reads one message type field by field through <see cref="Commons"/>.
    /// </summary>
    public interface IStreamSerializer
    {
        Type GetTargetType();

        void Serialize(IStreamComposer streamComposer, object serializable);

        /// <summary>
        /// Writes the field after the one named by the serializer's buffer key and moves the key on.
        /// </summary>
        SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable);

        object Deserialize(IStreamParser streamParser);

        /// <summary>
        /// Fills an existing object from the stream.
        /// </summary>
        void Update(IStreamParser streamParser, ref object serializable);

        /// <summary>
        /// Reads the value under the buffer's current key into the context, creating it when null.
        /// </summary>
        void DesrializationCallback(IStreamParser streamParser, ref object context);
    }
}
