/*
 * Writes and reads a ClanResolveJoinRequestLuasrvCommand as the keyed fields cmd, requestId,
 * accept and seq through the Codegen.Commons helpers. Before calling SerializeObject or
 * DeserializeContainer, the thread-static _buffer is prepared by ref. SerializationCallback
 * advances _buffer.key one field per call in that fixed order, and DesrializationCallback stores
 * whichever field the current key names. None of the fields is optional, so all four are written
 * each time.
 */
using System;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class ClanResolveJoinRequestLuasrvCommandStreamSerializer : IStreamSerializer
    {
        static readonly System.Type _targetType = typeof(global::ClanResolveJoinRequestLuasrvCommand);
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
            global::ClanResolveJoinRequestLuasrvCommand object_ = (global::ClanResolveJoinRequestLuasrvCommand)serializable;
            // The empty key on the first call selects cmd, which is written without a null check.
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.cmd);
                return SerializationState.Continue;
            }
            // A buffer positioned by index has no field mapping here, so it is rejected with the
            // index in the message.
            if (!_buffer.IdIsKey)
            {
                throw new Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                // Each step names the next field, then writes it. Here cmd leads to requestId,
                // requestId to accept, and accept to seq.
                _buffer.key.Set("requestId");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.requestId);
                return SerializationState.Continue;
            }
            if (key.IsEqual("requestId"))
            {
                _buffer.key.Set("accept");
                // accept goes out as written, with no null check, like every other field of this
                // type.
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.accept);
                return SerializationState.Continue;
            }
            if (key.IsEqual("accept"))
            {
                _buffer.key.Set("seq");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.seq);
                return SerializationState.Continue;
            }
            // Reached once seq has been written, or when the key is a name not listed above.
            return SerializationState.KeyNotHandled;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            Codegen.Commons.GetBuffer(streamParser, ref _buffer);
            return Codegen.Commons.DeserializeContainer(streamParser, this, false);
        }
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            // Update needs a non-null object of exactly the target type, because it fills that
            // object in place.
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
            global::ClanResolveJoinRequestLuasrvCommand object_;
            if (context == null)
            {
                // If there is no object yet, one is built from constructor arguments 0 and false
                // and placed in context before the keyed value is applied.
                context = object_ = new global::ClanResolveJoinRequestLuasrvCommand(0, false);
            }
            else
            {
                object_ = (global::ClanResolveJoinRequestLuasrvCommand)context;
            }
            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                object_.cmd = Codegen.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("requestId"))
            {
                // requestId and seq are read with DeserializeInt and accept with DeserializeBool,
                // mirroring the writers.
                object_.requestId = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("accept"))
            {
                object_.accept = PrideRen.StreamSerialization.Codegen.Commons.DeserializeBool(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                object_.seq = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            // An unknown key is logged and the object is left as it was.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
        /// <summary>
        /// Thread-local key cursor; Serialize and Deserialize prepare it before the shared helpers
        /// use this serializer.
        /// </summary>
        [ThreadStatic] static Buffer _buffer;
    }
}
