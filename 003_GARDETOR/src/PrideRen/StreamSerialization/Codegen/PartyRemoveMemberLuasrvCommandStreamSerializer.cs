/*
 * Moves a PartyRemoveMemberLuasrvCommand through a keyed stream with the keys cmd, memberId and
 * seq. When writing, the thread-static _buffer key records which field was handled last, and
 * SerializationCallback advances it one step per call. Because memberId is nullable, that step can
 * move the key without writing a value. When reading, DesrializationCallback fills the instance
 * one key at a time. Commons.GetBuffer must run before either callback, and Serialize and
 * Deserialize make that call themselves.
 */
using System;
using System.Runtime.CompilerServices;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class PartyRemoveMemberLuasrvCommandStreamSerializer : IStreamSerializer
    {
        /// <summary>
        /// Serialize and Update use an exact type comparison, so derived types are refused.
        /// </summary>
        private static readonly Type _targetType = typeof(PartyRemoveMemberLuasrvCommand);
        /// <summary>
        /// Each thread keeps its own buffer, and with it its own position in the field sequence.
        /// </summary>
        [ThreadStatic]
        static Buffer _buffer;

        public PartyRemoveMemberLuasrvCommandStreamSerializer()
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
        /// Trace: an empty key writes cmd. The key "cmd" moves on to memberId. The key "memberId"
        /// writes seq. The key "seq" falls through to NO_BUFFER.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            var v = (PartyRemoveMemberLuasrvCommand)serializable;

            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                Commons.PutValue(streamComposer, v.cmd);
                return SerializationState.BUFFER_FILLED;
            }
            else
            if (!_buffer.IdIsKey)
            {
                throw new Exception($"Unhandled buffer index={_buffer.index}");
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("memberId");
                // When memberId has no value, the key still moves to "memberId" and the call
                // reports BUFFER_FILLED without putting anything. The next call therefore goes
                // straight on to seq.
                if (!v.memberId.HasValue)
                    return SerializationState.BUFFER_FILLED;
                Commons.PutValue(streamComposer, v.memberId.Value);
                return SerializationState.BUFFER_FILLED;
            }

            if (key.IsEqual("memberId"))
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
        /// Updates an existing instance in place, so a null object is refused before
        /// Commons.UpdateContainer runs.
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
        /// Called per key. The first call with a null context creates the object and hands it back
        /// through context.
        /// </summary>
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
                throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));

            PartyRemoveMemberLuasrvCommand v;
            if (context == null)
            {
                // The constructor argument is passed as null for the new instance.
                context = v = new PartyRemoveMemberLuasrvCommand(null);
            }
            else
            {
                v = (PartyRemoveMemberLuasrvCommand)context;
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                v.cmd = Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("memberId"))
            {
                // The value from DeserializeInt is assigned to the nullable memberId. If this key
                // never arrives, memberId keeps the value set by the constructor.
                v.memberId = Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                v.seq = Commons.DeserializeInt(streamParser);
                return;
            }
            // An unknown key is only logged, and its value is left unread by this method.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }
}
