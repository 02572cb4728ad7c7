/*
 * Converts a PartyInviteAcceptLuasrvCommand to and from a keyed stream of three values (cmd,
 * userId and seq) by passing itself to the Commons helpers, which call back into it. When writing,
 * SerializationCallback works as a small state machine: the key stored in the thread-static
 * _buffer names the field written last, so each call writes the next field and moves the key
 * forward. When reading, DesrializationCallback receives one key at a time and stores the matching
 * value into the object it builds or was given. Serialize and Deserialize call Commons.GetBuffer
 * first, because both callbacks read _buffer.
 */
using System;
using System.Runtime.CompilerServices;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class PartyInviteAcceptLuasrvCommandStreamSerializer : IStreamSerializer
    {
        /// <summary>
        /// The check compares exact types, so Serialize and Update reject an instance of a
        /// subclass.
        /// </summary>
        private static readonly Type _targetType = typeof(PartyInviteAcceptLuasrvCommand);
        /// <summary>
        /// Each thread has its own copy, so serializations running on different threads do not
        /// share the current key. On a thread that has not yet called Commons.GetBuffer, the field
        /// holds its type's default value.
        /// </summary>
        [ThreadStatic]
        static Buffer _buffer;

        public PartyInviteAcceptLuasrvCommandStreamSerializer()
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
        /// Trace: with an empty key, the call writes cmd and sets the key to "cmd". The next call
        /// writes userId and sets "userId". The third writes seq and sets "seq". The fourth call
        /// matches no key and returns NO_BUFFER.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            var v = (PartyInviteAcceptLuasrvCommand)serializable;

            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                Commons.PutValue(streamComposer, v.cmd);
                return SerializationState.BUFFER_FILLED;
            }
            else
            if (!_buffer.IdIsKey)
            {
                // A non-empty buffer that does not hold a key cannot be matched against field
                // names, so it is rejected here.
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
        /// Fills an existing instance rather than creating one, so null is refused. Serialize, by
        /// contrast, does not reject null itself.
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
        /// Called once per key read from the stream. An object created on the first call is stored
        /// back into context so that later keys can fill the same instance.
        /// </summary>
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
                throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));

            PartyInviteAcceptLuasrvCommand v;
            if (context == null)
            {
                context = v = new PartyInviteAcceptLuasrvCommand(0);
            }
            else
            {
                v = (PartyInviteAcceptLuasrvCommand)context;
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
            if (key.IsEqual("seq"))
            {
                v.seq = Commons.DeserializeInt(streamParser);
                return;
            }
            // An unrecognised key is only logged. The method returns without reading that key's
            // value from the parser.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }
}
