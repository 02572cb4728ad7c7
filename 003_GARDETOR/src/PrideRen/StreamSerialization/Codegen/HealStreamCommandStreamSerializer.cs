/*
 * Writes and reads a HealStreamCommand as a keyed container of three fields: cmd, value and seq.
 * Serialize and Deserialize first pass the thread-static _buffer by ref to Commons.GetBuffer.
 * Commons then calls SerializationCallback or DesrializationCallback, and both read the current
 * key from that buffer. When writing, the key works as a cursor: each call puts one field, moves
 * the key to it, and returns Continue until the last field is out. When reading, each key picks
 * one field of the object to fill. Update hands an existing object to Commons.UpdateContainer
 * instead of starting from nothing.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
    public class HealStreamCommandStreamSerializer : IStreamSerializer
    {
        private static readonly Type _targetType = typeof(HealStreamCommand);

        /// <summary>
        /// Each thread gets its own buffer. The callbacks only work after Serialize or Deserialize
        /// has bound it through GetBuffer on the same thread.
        /// </summary>
        [ThreadStatic]
        private static Buffer _buffer;

        public HealStreamCommandStreamSerializer()
        {
        }

        public Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            // A null value passes this check and goes on to SerializeObject. A non-null object of
            // any other exact runtime type is rejected, and that includes a subclass.
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new Exception("Wrong type for Serialize: " + serializable.GetType());
            }

            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }

        /// <summary>
        /// Commons calls this once per field. Trace: an empty key writes cmd, key cmd writes value,
        /// key value writes seq. On the fourth call the key is seq, no branch matches, and
        /// MustExitContainer ends the container.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            var ser = (HealStreamCommand)serializable;
            if (_buffer.key.IsEmpty())
            {
                // The key moves to the field before its value is put, so the next call can tell
                // which field was written last.
                _buffer.key.Set("cmd"); Commons.PutValue(streamComposer, ser.cmd);
                return SerializationState.Continue;
            }

            if (!_buffer.IdIsKey)
            {
                throw new Exception($"Unhandled buffer index={_buffer.index}");
            }

            // Each branch returns right after moving the key, so the key just set is not tested
            // again in the same call.
            Buffer.KeyString key = _buffer.key;
            {


                if (key.IsEqual("cmd"))
                {
                    _buffer.key.Set("value"); Commons.PutValue(streamComposer, ser.value);
                    return SerializationState.Continue;
                }


                if (key.IsEqual("value"))
                {
                    _buffer.key.Set("seq"); Commons.PutValue(streamComposer, ser.seq);
                    return SerializationState.Continue;
                }
            }

            return SerializationState.MustExitContainer;
        }

        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this);
        }

        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new Exception("Wrong type for Update: " + serializable.GetType());
            }

            if (serializable == null)
            {
                throw new Exception($"Update<{_targetType}> serializable object is null");
            }

            Commons.UpdateContainer(streamParser, this, serializable);
        }

        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
            {
                throw new Exception($"<{GetType()}>DesrializationCallback(context={context}) buffer.Id isn't key");
            }

            HealStreamCommand obj;
            // A null context means no object exists yet. The new object is stored back into
            // context so later keys fill the same instance.
            if (context == null)
            {
                context = obj = new HealStreamCommand();
            }
            else
            {
                obj = (HealStreamCommand)context;
            }

            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                obj.cmd = Commons.DeserializeString(streamParser);
            }
            else if (key.IsEqual("value"))
            {
                obj.value = Commons.DeserializeInt(streamParser);
            }
            else if (key.IsEqual("seq"))
            {
                obj.seq = Commons.DeserializeInt(streamParser);
            }
            else
            {
                // An unknown key is logged, not thrown. Fields whose keys never arrive keep the
                // values the object already had.
                Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
            }
        }

    }
}
