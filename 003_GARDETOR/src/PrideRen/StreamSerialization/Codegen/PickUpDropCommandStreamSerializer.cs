/*
 * Serializes a PickUpDropCommand as three keyed values, cmd, dropId and seq, and reads it back.
 * Commons.SerializeObject and Commons.DeserializeContainer receive this serializer and call back
 * into it. The write callback uses the key kept in the thread-static _buffer to know which field
 * comes next. The read callback matches each incoming key against the field names.
 * Commons.GetBuffer is called at the start of Serialize and Deserialize so the callbacks have a
 * buffer to read.
 */
using System;
using System.Runtime.CompilerServices;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class PickUpDropCommandStreamSerializer : IStreamSerializer
    {
        /// <summary>
        /// Because the comparison is exact, Serialize and Update accept only this class and not a
        /// subclass.
        /// </summary>
        private static readonly Type _targetType = typeof(PickUpDropCommand);
        /// <summary>
        /// The ThreadStatic attribute gives every thread its own buffer, so the key that tracks
        /// progress is not shared between threads.
        /// </summary>
        [ThreadStatic]
        static Buffer _buffer;

        public PickUpDropCommandStreamSerializer()
        {
        }

        public Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
                throw new Exception("Wrong type for Serialize: " + serializable.GetType());

            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }

        /// <summary>
        /// One field per call: empty key writes cmd, "cmd" writes dropId, "dropId" writes seq, and
        /// "seq" ends with NO_BUFFER.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            var v = (PickUpDropCommand)serializable;

            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                Commons.PutValue(streamComposer, v.cmd);
                return SerializationState.BUFFER_FILLED;
            }
            else
            if (!_buffer.IdIsKey)
            {
                // Reached only when the key is non-empty but the buffer does not hold a key, which
                // the field matching below cannot handle.
                throw new Exception($"Unhandled buffer index={_buffer.index}");
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("dropId");
                Commons.PutValue(streamComposer, v.dropId);
                return SerializationState.BUFFER_FILLED;
            }

            if (key.IsEqual("dropId"))
            {
                _buffer.key.Set("seq");
                Commons.PutValue(streamComposer, v.seq);
                return SerializationState.BUFFER_FILLED;
            }
            return SerializationState.NO_BUFFER;
        }

        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }

        /// <summary>
        /// Needs an existing instance to write into, so null is refused here even though Serialize
        /// does not refuse it.
        /// </summary>
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
                throw new Exception("Wrong type for Update: " + serializable.GetType());

            if (serializable == null)
                throw new Exception(string.Format("Update<{0}> serializable object is null", _targetType));

            Commons.UpdateContainer(streamParser, this, serializable, false);
        }

        /// <summary>
        /// Called once per key. When context is null, a new instance is created and stored in
        /// context so later keys fill the same object.
        /// </summary>
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
                throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));

            PickUpDropCommand v;
            if (context == null)
            {
                context = v = new PickUpDropCommand();
            }
            else
            {
                v = (PickUpDropCommand)context;
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                v.cmd = Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("dropId"))
            {
                // dropId is read as a string, while seq is read as an int.
                v.dropId = Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                v.seq = Commons.DeserializeInt(streamParser);
                return;
            }
            // Unknown keys are logged and skipped without consuming their value in this method.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }
}
