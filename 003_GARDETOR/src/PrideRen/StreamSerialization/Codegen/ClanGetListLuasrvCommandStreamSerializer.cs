/*
 * Converts a ClanGetListLuasrvCommand to and from a keyed stream through the shared
 * Codegen.Commons helpers. Writing works as a step machine: Serialize prepares the per-thread
 * _buffer and hands this serializer to SerializeObject, and each SerializationCallback call writes
 * at most one field, using _buffer.key to remember which field came last. Reading prepares the
 * same buffer and passes this serializer to DeserializeContainer or UpdateContainer, and
 * DesrializationCallback stores the value for whichever key _buffer currently holds. Fields go out
 * in a fixed order from cmd to seq, and nullable fields that are null are left out of the stream.
 */
using System;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace PrideRen.StreamSerialization.Codegen
{
    /// <summary>
    /// Holds no instance state, so every piece of position tracking lives in the thread-static
    /// _buffer rather than in the serializer object.
    /// </summary>
    public class ClanGetListLuasrvCommandStreamSerializer : IStreamSerializer
    {
        /// <summary>
        /// The exact runtime type accepted here; Serialize and Update compare Type objects with !=,
        /// so an instance of a subclass is rejected rather than treated as this type.
        /// </summary>
        static readonly System.Type _targetType = typeof(global::ClanGetListLuasrvCommand);
        public Type GetTargetType()
        {
            return _targetType;
        }
        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            // A null object passes this check and goes on to SerializeObject; only a non-null
            // object of another type throws here.
            if ((serializable != null) && (_targetType != serializable.GetType()))
            {
                throw new Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            // _buffer is [ThreadStatic], so each thread starts with its own default value; passing
            // it by ref lets the helper set it up before SerializeObject and the callback read it.
            Codegen.Commons.GetBuffer(streamComposer, ref _buffer);
            PrideRen.StreamSerialization.Codegen.Commons.SerializeObject(streamComposer, this, serializable);
        }
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            global::ClanGetListLuasrvCommand object_ = (global::ClanGetListLuasrvCommand)serializable;
            // An empty key means no field has been written yet for this object, so the first call
            // emits cmd, with no null check.
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.cmd);
                return SerializationState.Continue;
            }
            // After the first field, the position must be held as a key; a buffer positioned by
            // index cannot be matched to any field here, so it throws.
            if (!_buffer.IdIsKey)
            {
                throw new Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            Buffer.KeyString key = _buffer.key;
            // Each branch below matches the field written on the previous call, moves the key to
            // the next field, then writes that field's value. For example, after cmd the key
            // becomes title; if title is null the call returns with nothing written, and the next
            // call sees title and moves on to tag.
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("title");
                if (object_.title == null)
                {
                    return SerializationState.Continue;
                }
                Codegen.Commons.PutValue(streamComposer, object_.title);
                return SerializationState.Continue;
            }
            if (key.IsEqual("title"))
            {
                _buffer.key.Set("tag");
                if (object_.tag == null)
                {
                    return SerializationState.Continue;
                }
                Codegen.Commons.PutValue(streamComposer, object_.tag);
                return SerializationState.Continue;
            }
            if (key.IsEqual("tag"))
            {
                _buffer.key.Set("selectedCountry");
                if (object_.selectedCountry == null)
                {
                    return SerializationState.Continue;
                }
                Codegen.Commons.PutValue(streamComposer, object_.selectedCountry);
                return SerializationState.Continue;
            }
            if (key.IsEqual("selectedCountry"))
            {
                _buffer.key.Set("sort");
                if (object_.sort == null)
                {
                    return SerializationState.Continue;
                }
                // sort is a TreeNode, so it is written as a nested value by the generic TreeNode
                // serializer rather than by PutValue.
                global::PrideRen.StreamSerialization.Serialization.Serialize<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode>(streamComposer, object_.sort);
                return SerializationState.Continue;
            }
            if (key.IsEqual("sort"))
            {
                _buffer.key.Set("joinMode");
                if (object_.joinMode == null)
                {
                    return SerializationState.Continue;
                }
                global::PrideRen.StreamSerialization.Serialization.Serialize<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode>(streamComposer, object_.joinMode);
                return SerializationState.Continue;
            }
            if (key.IsEqual("joinMode"))
            {
                _buffer.key.Set("rating");
                if (object_.rating == null)
                {
                    return SerializationState.Continue;
                }
                // rating and the optional fields after it are nullable ints or bools; only the
                // unwrapped Value is written, once the null check has ruled out a missing value.
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.rating.Value);
                return SerializationState.Continue;
            }
            if (key.IsEqual("rating"))
            {
                _buffer.key.Set("membersCnt");
                if (object_.membersCnt == null)
                {
                    return SerializationState.Continue;
                }
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.membersCnt.Value);
                return SerializationState.Continue;
            }
            if (key.IsEqual("membersCnt"))
            {
                _buffer.key.Set("availablePlaces");
                if (object_.availablePlaces == null)
                {
                    return SerializationState.Continue;
                }
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.availablePlaces.Value);
                return SerializationState.Continue;
            }
            if (key.IsEqual("availablePlaces"))
            {
                _buffer.key.Set("minRequestorLevel");
                if (object_.minRequestorLevel == null)
                {
                    return SerializationState.Continue;
                }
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
                _buffer.key.Set("joinRequestsOverflow");
                if (object_.joinRequestsOverflow == null)
                {
                    return SerializationState.Continue;
                }
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.joinRequestsOverflow.Value);
                return SerializationState.Continue;
            }
            if (key.IsEqual("joinRequestsOverflow"))
            {
                _buffer.key.Set("random");
                if (object_.random == null)
                {
                    return SerializationState.Continue;
                }
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.random.Value);
                return SerializationState.Continue;
            }
            // random is the last optional field; seq follows with no null check, so it is written
            // even when every optional field before it was skipped.
            if (key.IsEqual("random"))
            {
                _buffer.key.Set("seq");
                global::PrideRen.StreamSerialization.Codegen.Commons.PutValue(streamComposer, object_.seq);
                return SerializationState.Continue;
            }
            // Reached once the key is seq or holds a name not listed above, marking that this
            // serializer has no further field to write.
            return SerializationState.KeyNotHandled;
        }
        /// <summary>
        /// Prepares this thread's _buffer by ref, as Serialize does, before DeserializeContainer
        /// receives this serializer; the false flag matches the one Update passes.
        /// </summary>
        public object Deserialize(IStreamParser streamParser)
        {
            Codegen.Commons.GetBuffer(streamParser, ref _buffer);
            return Codegen.Commons.DeserializeContainer(streamParser, this, false);
        }
        /// <summary>
        /// Fills an existing object instead of creating one, so the object must be non-null and of
        /// exactly the target type, unlike Serialize, which lets null through.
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
        /// <summary>
        /// Stores one incoming field: the key now held in _buffer selects the member, and the
        /// parser is read for that member's value. The branches do not depend on each other, so
        /// this callback accepts fields in any order.
        /// </summary>
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
            {
                throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context));
            }
            global::ClanGetListLuasrvCommand object_;
            // With no object yet, one is built with all twelve constructor arguments at their
            // defaults: null strings, a null TreeNode, and null nullable ints and bools. It is
            // written back to context so the caller receives it.
            if (context == null)
            {
                context = object_ = new global::ClanGetListLuasrvCommand(default(global::System.String), default(global::System.String), default(global::System.String), default(global::System.String), default(global::System.Nullable<System.Int32>), default(global::System.Nullable<System.Int32>), default(global::System.Nullable<System.Int32>), default(global::System.Nullable<System.Int32>), default(global::System.Nullable<System.Int32>), default(global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode), default(global::System.Nullable<System.Boolean>), default(global::System.Nullable<System.Boolean>));
            }
            else
            {
                object_ = (global::ClanGetListLuasrvCommand)context;
            }
            Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                object_.cmd = Codegen.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("title"))
            {
                object_.title = Codegen.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("tag"))
            {
                object_.tag = Codegen.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("selectedCountry"))
            {
                object_.selectedCountry = Codegen.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("sort"))
            {
                // sort and joinMode are read as nested TreeNode values through the generic
                // deserializer, matching how they are written.
                object_.sort = global::PrideRen.StreamSerialization.Serialization.Deserialize<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode>(streamParser);
                return;
            }
            if (key.IsEqual("joinMode"))
            {
                object_.joinMode = global::PrideRen.StreamSerialization.Serialization.Deserialize<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode>(streamParser);
                return;
            }
            if (key.IsEqual("rating"))
            {
                object_.rating = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("membersCnt"))
            {
                object_.membersCnt = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("availablePlaces"))
            {
                object_.availablePlaces = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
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
            if (key.IsEqual("joinRequestsOverflow"))
            {
                // joinRequestsOverflow and random are read as bools into nullable fields; a key
                // that never arrives leaves the field as the constructor or an earlier value set
                // it.
                object_.joinRequestsOverflow = PrideRen.StreamSerialization.Codegen.Commons.DeserializeBool(streamParser);
                return;
            }
            if (key.IsEqual("random"))
            {
                object_.random = PrideRen.StreamSerialization.Codegen.Commons.DeserializeBool(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                object_.seq = PrideRen.StreamSerialization.Codegen.Commons.DeserializeInt(streamParser);
                return;
            }
            // An unknown key is only logged; no member changes and no exception is raised.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
        /// <summary>
        /// This single buffer is shared by every call of this serializer on the same thread, and
        /// its key is the cursor that both callbacks read.
        /// </summary>
        [ThreadStatic] static Buffer _buffer;
    }
}
