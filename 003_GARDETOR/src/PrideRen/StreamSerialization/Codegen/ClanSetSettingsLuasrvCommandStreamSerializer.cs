/*
 * Writes and reads a ClanSetSettingsLuasrvCommand as keyed fields through Codegen.Commons, using a
 * thread-static _buffer whose key marks the field handled last. Serialize and Deserialize prepare
 * that buffer by ref before the shared helpers receive this serializer. SerializationCallback then
 * writes one field per call in the fixed order cmd, emblemTplId, emblems, description, joinMode,
 * minRequestorLevel, minRequestorRating, selectedCountry, seq. DesrializationCallback assigns the
 * field named by the current key. The nullable ints, and an emblems list that is null or empty,
 * are left out of the stream; the other fields are always written.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace PrideRen.StreamSerialization.Codegen
{
    public class ClanSetSettingsLuasrvCommandStreamSerializer : IStreamSerializer
    {
        static readonly System.Type _targetType = typeof(global::ClanSetSettingsLuasrvCommand);
        public Type GetTargetType()
        {
            return _targetType;
        }
        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            // A null object passes this check; only a non-null object of another type throws here.
            if ((serializable != null) && (_targetType != serializable.GetType()))
            {
                throw new Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Codegen.Commons.GetBuffer(streamComposer, ref _buffer);
            PrideRen.StreamSerialization.Codegen.Commons.SerializeObject(streamComposer, this, serializable);
        }
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            global::ClanSetSettingsLuasrvCommand object_ = (global::ClanSetSettingsLuasrvCommand)serializable;
            // The empty key of the first call selects cmd, which goes out unconditionally.
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.cmd);
                return SerializationState.Continue;
            }
            // From here on, position must be a key; an index-positioned buffer throws, reporting
            // the index.
            if (!_buffer.IdIsKey)
            {
                throw new Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("emblemTplId");
                // emblemTplId is a nullable int; when null, the key still advances, so the next
                // call handles emblems.
                if (object_.emblemTplId == null)
                {
                    return SerializationState.Continue;
                }
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.emblemTplId.Value);
                return SerializationState.Continue;
            }
            if (key.IsEqual("emblemTplId"))
            {
                _buffer.key.Set("emblems");
                // A null list and an empty list are both left out, because the key moves past
                // emblems with nothing written. For example, with emblems as an empty list no
                // emblems key is written, so a reader keeps the field as the constructor or
                // earlier data set it rather than getting an empty list.
                if ((object_.emblems == null) || (object_.emblems.Count == 0))
                {
                    return SerializationState.Continue;
                }
                // PutValue is passed as the writer for the int elements of the list.
                PrideRen.StreamSerialization.Codegen.Commons.PutList<global::System.Int32>(streamComposer, object_.emblems, global::PrideRen.StreamSerialization.Codegen.Commons.PutValue);
                return SerializationState.Continue;
            }
            if (key.IsEqual("emblems"))
            {
                _buffer.key.Set("description");
                // description, joinMode and selectedCountry have no null check, unlike the
                // nullable ints around them.
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.description);
                return SerializationState.Continue;
            }
            if (key.IsEqual("description"))
            {
                _buffer.key.Set("joinMode");
                // joinMode is a TreeNode, written as a nested value by the generic TreeNode
                // serializer.
                global::PrideRen.StreamSerialization.Serialization.Serialize<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode>(streamComposer, object_.joinMode);
                return SerializationState.Continue;
            }
            if (key.IsEqual("joinMode"))
            {
                _buffer.key.Set("minRequestorLevel");
                if (object_.minRequestorLevel == null)
                {
                    return SerializationState.Continue;
                }
                // Only the unwrapped Value of each nullable int is written, after the null check
                // has ruled out a missing value.
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.minRequestorLevel.Value);
                return SerializationState.Continue;
            }
            if (key.IsEqual("minRequestorLevel"))
            {
                _buffer.key.Set("minRequestorRating");
                if (object_.minRequestorRating == null)
                {
                    return SerializationState.Continue;
                }
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.minRequestorRating.Value);
                return SerializationState.Continue;
            }
            if (key.IsEqual("minRequestorRating"))
            {
                _buffer.key.Set("selectedCountry");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.selectedCountry);
                return SerializationState.Continue;
            }
            if (key.IsEqual("selectedCountry"))
            {
                _buffer.key.Set("seq");
                // seq is the final field; after it, the next call returns KeyNotHandled.
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.seq);
                return SerializationState.Continue;
            }
            // Reached once seq is the key, or when the key holds an unlisted name.
            return SerializationState.KeyNotHandled;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            Codegen.Commons.GetBuffer(streamParser, ref _buffer);
            return Codegen.Commons.DeserializeContainer(streamParser, this, false);
        }
        /// <summary>
        /// Fills an existing object rather than creating one, so the object must be non-null and of
        /// exactly this type.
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
            global::ClanSetSettingsLuasrvCommand object_;
            if (context == null)
            {
                // Unlike the other command types shown, this one is built with a parameterless
                // constructor, and is written back to context.
                context = object_ = new global::ClanSetSettingsLuasrvCommand();
            }
            else
            {
                object_ = (global::ClanSetSettingsLuasrvCommand)context;
            }
            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                object_.cmd = Codegen.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("emblemTplId"))
            {
                // DeserializeInt feeds the nullable emblemTplId, as well as the nullable requestor
                // limits and the plain seq.
                object_.emblemTplId = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("emblems"))
            {
                // GetList builds a new List<int>, reading each element with DeserializeInt, and
                // the result replaces any list the object held.
                object_.emblems = PrideRen.StreamSerialization.Codegen.Commons.GetList<global::System.Collections.Generic.List<System.Int32>, System.Int32>(streamParser, PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt);
                return;
            }
            if (key.IsEqual("description"))
            {
                object_.description = Codegen.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("joinMode"))
            {
                // joinMode is read back as a nested TreeNode through the generic deserializer,
                // mirroring the write.
                object_.joinMode = global::PrideRen.StreamSerialization.Serialization.Deserialize<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode>(streamParser);
                return;
            }
            if (key.IsEqual("minRequestorLevel"))
            {
                object_.minRequestorLevel = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("minRequestorRating"))
            {
                object_.minRequestorRating = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("selectedCountry"))
            {
                object_.selectedCountry = Codegen.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                object_.seq = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            // An unknown key is logged, with no exception and no member change.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
        /// <summary>
        /// One cursor per thread, used by both callbacks; its key is the only record of where the
        /// write or read stands.
        /// </summary>
        [ThreadStatic] static Buffer _buffer;
    }
}
