/*
 * Writes and reads a ClanResolveInviteLuasrvCommand as the keyed fields cmd, clanId, accept and
 * seq through Codegen.Commons. Serialize and Deserialize prepare the thread-static _buffer by ref
 * before handing this serializer to the shared helpers. SerializationCallback writes the four
 * fields one per call in fixed order, with _buffer.key naming the field written last, and
 * DesrializationCallback assigns the field named by the current key. No field is optional, so
 * every write carries all four.
 */
using System;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class ClanResolveInviteLuasrvCommandStreamSerializer : IStreamSerializer
    {
        static readonly System.Type _targetType = typeof(global::ClanResolveInviteLuasrvCommand);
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
            global::ClanResolveInviteLuasrvCommand object_ = (global::ClanResolveInviteLuasrvCommand)serializable;
            // An empty key means nothing has been written for this object yet, so cmd comes first.
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.cmd);
                return SerializationState.Continue;
            }
            // Only key positioning is understood; a buffer at an index position throws with that
            // index in the message.
            if (!_buffer.IdIsKey)
            {
                throw new Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                // Trace of the four steps: cmd leads to clanId, clanId to accept, and accept to
                // seq; the next call, with seq as the key, falls through to KeyNotHandled.
                _buffer.key.Set("clanId");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.clanId);
                return SerializationState.Continue;
            }
            if (key.IsEqual("clanId"))
            {
                _buffer.key.Set("accept");
                // accept is written with no null check, just like clanId.
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.accept);
                return SerializationState.Continue;
            }
            if (key.IsEqual("accept"))
            {
                _buffer.key.Set("seq");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.seq);
                return SerializationState.Continue;
            }
            // A key of seq, or any name not listed, ends the write here.
            return SerializationState.KeyNotHandled;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            Codegen.Commons.GetBuffer(streamParser, ref _buffer);
            return Codegen.Commons.DeserializeContainer(streamParser, this, false);
        }
        /// <summary>
        /// Update differs from Deserialize in needing an existing object, which must be non-null
        /// and of exactly the target type.
        /// </summary>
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
            if (!_buffer.IdIsKey)
            {
                throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context));
            }
            global::ClanResolveInviteLuasrvCommand object_;
            if (context == null)
            {
                // A new object starts from constructor arguments 0 and false and is written back
                // to context; the keyed branches below then replace its members as values arrive.
                context = object_ = new global::ClanResolveInviteLuasrvCommand(0, false);
            }
            else
            {
                object_ = (global::ClanResolveInviteLuasrvCommand)context;
            }
            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                object_.cmd = Codegen.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("clanId"))
            {
                object_.clanId = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("accept"))
            {
                // accept is read with DeserializeBool and the integer fields with DeserializeInt,
                // matching how each was written.
                object_.accept = PrideRen.StreamSerialization.Codegen.Commons.DeserializeBool(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                object_.seq = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            // Keys this type does not know are logged and otherwise ignored.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
        /// <summary>
        /// Each thread has its own buffer, so the key cursor of one thread never moves another
        /// thread's write or read.
        /// </summary>
        [ThreadStatic] static Buffer _buffer;
    }
}
