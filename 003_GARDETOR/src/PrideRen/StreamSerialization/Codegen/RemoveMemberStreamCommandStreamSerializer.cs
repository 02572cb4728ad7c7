/*
 * Turns a RemoveMemberStreamCommand into four keyed values, cmd, value, memberId and seq, and
 * rebuilds it from them. Writing is a step-per-call sequence driven by the key stored in the
 * thread-static _buffer, and each SerializationCallback call puts one field and advances that key.
 * Reading matches each key separately in DesrializationCallback, so the order in which fields
 * arrive does not matter. Both Serialize and Deserialize call Commons.GetBuffer before handing
 * this serializer to the Commons drivers.
 */
using System;
using System.Runtime.CompilerServices;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class RemoveMemberStreamCommandStreamSerializer : IStreamSerializer
    {
        /// <summary>
        /// Serialize and Update reject any object whose runtime type is not exactly this one.
        /// </summary>
        private static readonly Type _targetType = typeof(RemoveMemberStreamCommand);
        /// <summary>
        /// Thread-static, so each thread's serialization progress is kept apart.
        /// </summary>
        [ThreadStatic]
        static Buffer _buffer;

        public RemoveMemberStreamCommandStreamSerializer()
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
        /// Order of writes: cmd, value, memberId, seq. For instance, a key of "value" means value
        /// was just written, so this call writes memberId and sets the key to "memberId".
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            var v = (RemoveMemberStreamCommand)serializable;

            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                Commons.PutValue(streamComposer, v.cmd);
                return SerializationState.BUFFER_FILLED;
            }
            else
            if (!_buffer.IdIsKey)
            {
                // Only key-type buffers can be matched against the names below, so any other
                // non-empty buffer is rejected.
                throw new Exception($"Unhandled buffer index={_buffer.index}");
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("value");
                Commons.PutValue(streamComposer, v.value);
                return SerializationState.BUFFER_FILLED;
            }

            if (key.IsEqual("value"))
            {
                _buffer.key.Set("memberId");
                Commons.PutValue(streamComposer, v.memberId);
                return SerializationState.BUFFER_FILLED;
            }

            if (key.IsEqual("memberId"))
            {
                _buffer.key.Set("seq");
                Commons.PutValue(streamComposer, v.seq);
                return SerializationState.BUFFER_FILLED;
            }
            // After "seq", or for any key not listed above, there are no fields left to write.
            return SerializationState.NO_BUFFER;
        }

        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }

        /// <summary>
        /// Writes into the given instance, so it must be non-null and of exactly this type.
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
        /// Per-key callback. The instance created for a null context is returned through context so
        /// the remaining keys fill it.
        /// </summary>
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
                throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));

            RemoveMemberStreamCommand v;
            if (context == null)
            {
                context = v = new RemoveMemberStreamCommand();
            }
            else
            {
                v = (RemoveMemberStreamCommand)context;
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                v.cmd = Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("value"))
            {
                // value, memberId and seq are all read as ints; cmd is the only string.
                v.value = Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("memberId"))
            {
                v.memberId = Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                v.seq = Commons.DeserializeInt(streamParser);
                return;
            }
            // Unknown keys are logged only, and their values are not read by this method.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }
}
