/*
 * Encodes a PresetWeaponsStreamCommand as the two keyed values cmd and seq and decodes it back
 * into an instance. The Commons drivers call back into this class. The write callback advances the
 * key held in the thread-static _buffer one field at a time, and the read callback assigns
 * whichever field the current key names. Serialize and Deserialize must load _buffer through
 * Commons.GetBuffer before the callbacks run.
 */
using System;
using System.Runtime.CompilerServices;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class PresetWeaponsStreamCommandStreamSerializer : IStreamSerializer
    {
        /// <summary>
        /// Serialize and Update compare against this type exactly.
        /// </summary>
        private static readonly Type _targetType = typeof(PresetWeaponsStreamCommand);
        /// <summary>
        /// Each thread keeps its own key position.
        /// </summary>
        [ThreadStatic]
        static Buffer _buffer;

        public PresetWeaponsStreamCommandStreamSerializer()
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
        /// Trace: an empty key writes cmd and sets "cmd"; the next call writes seq and sets "seq";
        /// the third call returns NO_BUFFER.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            var v = (PresetWeaponsStreamCommand)serializable;

            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                Commons.PutValue(streamComposer, v.cmd);
                return SerializationState.BUFFER_FILLED;
            }
            else
            if (!_buffer.IdIsKey)
            {
                // Non-key buffers cannot be matched against the field names below, so they are
                // rejected.
                throw new Exception($"Unhandled buffer index={_buffer.index}");
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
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
        /// Null is refused because the parsed values are written into this existing object.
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
        /// Invoked per key. A null context leads to a new instance, which is stored back into
        /// context for the next keys.
        /// </summary>
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
                throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));

            PresetWeaponsStreamCommand v;
            if (context == null)
            {
                context = v = new PresetWeaponsStreamCommand();
            }
            else
            {
                v = (PresetWeaponsStreamCommand)context;
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                v.cmd = Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                v.seq = Commons.DeserializeInt(streamParser);
                return;
            }
            // Unknown keys are logged, not thrown, and their values are left unread here.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }
}
