/*
 * Writes and reads a ClanInviteLuasrvCommand as the keyed fields cmd, userId and seq through the
 * Codegen.Commons helpers. Serialize and Deserialize first prepare the thread-static _buffer by
 * ref. SerializationCallback then emits one field per call in that fixed order, tracking its place
 * in _buffer.key, while DesrializationCallback stores whichever field the current key names. None
 * of the three fields is skipped on write.
 */
using System;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class ClanInviteLuasrvCommandStreamSerializer : IStreamSerializer
    {
        static readonly System.Type _targetType = typeof(global::ClanInviteLuasrvCommand);
        public Type GetTargetType()
        {
            return _targetType;
        }
        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            if ((serializable != null) && (_targetType != serializable.GetType()))
            {
                throw new Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Codegen.Commons.GetBuffer(streamComposer, ref _buffer);
            PrideRen.StreamSerialization.Codegen.Commons.SerializeObject(streamComposer, this, serializable);
        }
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            global::ClanInviteLuasrvCommand object_ = (global::ClanInviteLuasrvCommand)serializable;
            // An empty key marks the first call for this object. Trace: empty gives cmd, cmd gives
            // userId, userId gives seq, and seq falls through to KeyNotHandled.
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.cmd);
                return SerializationState.Continue;
            }
            // Any buffer not positioned by key cannot be matched to a field, so the index is
            // reported in the exception.
            if (!_buffer.IdIsKey)
            {
                throw new Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("userId");
                // userId and seq have no null check, so every write of this command puts out all
                // three fields.
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.userId);
                return SerializationState.Continue;
            }
            if (key.IsEqual("userId"))
            {
                _buffer.key.Set("seq");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.seq);
                return SerializationState.Continue;
            }
            // Once the key is seq there is nothing left, and this result marks that no field
            // follows.
            return SerializationState.KeyNotHandled;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            Codegen.Commons.GetBuffer(streamParser, ref _buffer);
            return Codegen.Commons.DeserializeContainer(streamParser, this, false);
        }
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if ((serializable != null) && (_targetType != serializable.GetType()))
            {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null)
            {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            Codegen.Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            // Values are only routed by key, so a buffer positioned any other way is refused
            // before an object is created.
            if (!_buffer.IdIsKey)
            {
                throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context));
            }
            global::ClanInviteLuasrvCommand object_;
            if (context == null)
            {
                // A missing target object is built with constructor argument 0 and written back to
                // context; each key below then overwrites the member it names.
                context = object_ = new global::ClanInviteLuasrvCommand(0);
            }
            else
            {
                object_ = (global::ClanInviteLuasrvCommand)context;
            }
            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                object_.cmd = Codegen.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("userId"))
            {
                object_.userId = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                object_.seq = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            // Unknown keys are logged rather than thrown, and the object is left unchanged.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
        /// <summary>
        /// This is a per-thread cursor: ThreadStatic keeps threads running at the same time from
        /// sharing one key position.
        /// </summary>
        [ThreadStatic] static Buffer _buffer;
    }
}
