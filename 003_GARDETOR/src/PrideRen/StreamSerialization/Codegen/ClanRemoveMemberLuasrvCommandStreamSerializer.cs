/*
 * Writes and reads a ClanRemoveMemberLuasrvCommand as the keyed fields cmd, memberId and seq
 * through Codegen.Commons. The thread-static _buffer is prepared by ref before SerializeObject or
 * DeserializeContainer runs. After that, SerializationCallback writes one field per call and
 * advances _buffer.key, and DesrializationCallback assigns whichever field the key names. memberId
 * is nullable and is left out of the stream when it is null.
 */
using System;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class ClanRemoveMemberLuasrvCommandStreamSerializer : IStreamSerializer
    {
        static readonly System.Type _targetType = typeof(global::ClanRemoveMemberLuasrvCommand);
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
            global::ClanRemoveMemberLuasrvCommand object_ = (global::ClanRemoveMemberLuasrvCommand)serializable;
            // The first call, with an empty key, always writes cmd and sets the cursor for the
            // next step.
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.cmd);
                return SerializationState.Continue;
            }
            if (!_buffer.IdIsKey)
            {
                throw new Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("memberId");
                // The key moves on to memberId even when there is no value, so the next call goes
                // to seq. For example, with memberId null the write holds cmd then seq: two fields
                // instead of three.
                if (object_.memberId == null)
                {
                    return SerializationState.Continue;
                }
                // Only the unwrapped int is written; the null check above guarantees Value will
                // not throw.
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.memberId.Value);
                return SerializationState.Continue;
            }
            if (key.IsEqual("memberId"))
            {
                _buffer.key.Set("seq");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.seq);
                return SerializationState.Continue;
            }
            // Past seq no field remains, so the callback reports KeyNotHandled.
            return SerializationState.KeyNotHandled;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            Codegen.Commons.GetBuffer(streamParser, ref _buffer);
            return Codegen.Commons.DeserializeContainer(streamParser, this, false);
        }
        /// <summary>
        /// Update requires an existing object of exactly this type and fills it in place through
        /// UpdateContainer.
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
            global::ClanRemoveMemberLuasrvCommand object_;
            if (context == null)
            {
                // When no object exists yet, this creates one with constructor argument 0 and
                // stores it in context for the caller.
                context = object_ = new global::ClanRemoveMemberLuasrvCommand(0);
            }
            else
            {
                object_ = (global::ClanRemoveMemberLuasrvCommand)context;
            }
            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                object_.cmd = Codegen.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("memberId"))
            {
                // If a stream has no memberId key, the field keeps whatever the constructor or an
                // earlier value set.
                object_.memberId = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                object_.seq = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            // An unrecognised key is logged, not thrown, and no member is assigned.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
        /// <summary>
        /// Key cursor kept separately for each thread; both the writing and the reading callbacks
        /// read it.
        /// </summary>
        [ThreadStatic] static Buffer _buffer;
    }
}
