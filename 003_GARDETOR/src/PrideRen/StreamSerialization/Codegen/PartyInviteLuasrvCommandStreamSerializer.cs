/*
 * Maps a PartyInviteLuasrvCommand onto a keyed stream of four values: cmd, userId, typeTplId and
 * seq. Writing is driven by repeated SerializationCallback calls, and each call uses the key left
 * in the thread-static _buffer to pick the next field. Reading goes through
 * DesrializationCallback, which is called per key and fills a new or existing instance. Both
 * directions first load _buffer through Commons.GetBuffer, so the callbacks depend on Serialize or
 * Deserialize (or an equivalent GetBuffer call) having run on the same thread.
 */
using System;
using System.Runtime.CompilerServices;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class PartyInviteLuasrvCommandStreamSerializer : IStreamSerializer
    {
        /// <summary>
        /// Serialize and Update compare against this type exactly, so a derived type fails their
        /// checks.
        /// </summary>
        private static readonly Type _targetType = typeof(PartyInviteLuasrvCommand);
        /// <summary>
        /// Per-thread storage keeps the progress key of concurrent serializations on separate
        /// threads apart.
        /// </summary>
        [ThreadStatic]
        static Buffer _buffer;

        public PartyInviteLuasrvCommandStreamSerializer()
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
        /// Writes one field per call in the fixed order cmd, userId, typeTplId, seq. For example, a
        /// key of "userId" means userId was just written, so this call writes typeTplId.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            var v = (PartyInviteLuasrvCommand)serializable;

            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                Commons.PutValue(streamComposer, v.cmd);
                return SerializationState.BUFFER_FILLED;
            }
            else
            if (!_buffer.IdIsKey)
            {
                // Only key-type buffers can be matched against field names; any other non-empty
                // buffer is treated as an error.
                throw new Exception($"Unhandled buffer index={_buffer.index}");
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("userId");
                Commons.PutValue(streamComposer, v.userId);
                return SerializationState.BUFFER_FILLED;
            }

            if (key.IsEqual("userId"))
            {
                _buffer.key.Set("typeTplId");
                Commons.PutValue(streamComposer, v.typeTplId);
                return SerializationState.BUFFER_FILLED;
            }

            if (key.IsEqual("typeTplId"))
            {
                _buffer.key.Set("seq");
                Commons.PutValue(streamComposer, v.seq);
                return SerializationState.BUFFER_FILLED;
            }
            // Once the key is "seq", or holds anything else not matched above, there is nothing
            // left to write.
            return SerializationState.NO_BUFFER;
        }

        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }

        /// <summary>
        /// Requires a non-null object of exactly this type, because the fields are written into
        /// that object in place.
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
        /// Each key is matched on its own, so the four fields can be read in any order, and keys
        /// that are absent leave the constructor's values in place.
        /// </summary>
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
                throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));

            PartyInviteLuasrvCommand v;
            if (context == null)
            {
                // With no context yet, a fresh instance is created and returned through context
                // for the following keys.
                context = v = new PartyInviteLuasrvCommand();
            }
            else
            {
                v = (PartyInviteLuasrvCommand)context;
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                v.cmd = Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("userId"))
            {
                v.userId = Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("typeTplId"))
            {
                v.typeTplId = Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                v.seq = Commons.DeserializeInt(streamParser);
                return;
            }
            // An unknown key is logged and not thrown, and its value is not read from the parser
            // here.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }
}
