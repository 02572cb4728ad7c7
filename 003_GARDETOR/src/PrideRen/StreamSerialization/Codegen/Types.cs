/*
 * Converts seven message types to and from a keyed stream through the PrideRen.StreamSerialization
 * framework, with one serializer class per type. On writing, Serialize checks the object's exact
 * type, fetches the per-thread buffer and passes itself to Commons.SerializeObject, which calls
 * SerializationCallback. Each call reads the key the previous call left in the buffer, writes the
 * next field under a new key and returns Next, until a key with no successor yields AllDone. On
 * reading, Deserialize or Update passes the serializer to Commons, and DesrializationCallback
 * assigns the field named by the buffer's current key. The answer and command types hold lists of
 * the data types, and each data type has its own serializer class here, reached through the
 * generic Serialization.Serialize and Deserialize calls.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization;
namespace PrideRen.StreamSerialization.Codegen
{
    /// <summary>
    /// Serializer for TActionStreamCommand, writing eight fields in the fixed order cmd,
    /// methodName, objectId, ownerId, target, simpleData, data, seq. The same key strings must
    /// appear in DesrializationCallback, or a field that was written is logged as unhandled on
    /// reading.
    /// </summary>
    public class TActionStreamCommandStreamSerializer : PrideRen.StreamSerialization.IStreamSerializer
    {
        /// <summary>
        /// Compared by equality with the runtime type of the object, so only this exact class
        /// passes the checks in Serialize and Update, and an instance of a derived class throws.
        /// </summary>
        private static readonly System.Type _targetType = typeof(PrideRen.NetModule.StreamTransport.TActionStreamCommand);
        
        /// <summary>
        /// Each serializer class has its own static buffer, separate for every thread and shared by
        /// all instances of the class on that thread. Its key is the cursor the callbacks step
        /// through, so Serialize and Deserialize bind it with GetBuffer before handing control to
        /// Commons.
        /// </summary>
        [ThreadStatic]private static PrideRen.StreamSerialization.Buffer _buffer;
        
        public TActionStreamCommandStreamSerializer()
        { }
        
        public Type GetTargetType()
        {
            return _targetType;
        }
        
        /// <summary>
        /// A null object passes the type check and goes on to SerializeObject. Only a non-null
        /// object of another type throws here.
        /// </summary>
        public void Serialize(PrideRen.StreamSerialization.IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            // Runs before SerializeObject because SerializationCallback reads _buffer during that
            // call.
            PrideRen.StreamSerialization.Commons.GetBuffer(streamComposer, ref _buffer);
            PrideRen.StreamSerialization.Commons.SerializeObject(streamComposer, this, serializable);
        }
        
        /// <summary>
        /// Called repeatedly for one object; each branch writes the field after the one named by
        /// the current key and moves the key on. Example: after the call that wrote objectId the
        /// key is "objectId", so the next call sets it to "ownerId", writes obj.ownerId and returns
        /// Next. Once the key is "seq", no branch matches and AllDone ends the object, so eight
        /// Next results are followed by AllDone on the ninth call.
        /// </summary>
        public PrideRen.StreamSerialization.SerializationState SerializationCallback(PrideRen.StreamSerialization.IStreamComposer streamComposer, ref object serializable)
        {
            PrideRen.NetModule.StreamTransport.TActionStreamCommand obj = (PrideRen.NetModule.StreamTransport.TActionStreamCommand)serializable;
            // An empty key marks the first call for this object, so cmd is written before any
            // other check runs.
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.cmd);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            // After the first field the buffer must be holding a key; if it is not, the method
            // throws and reports the buffer index.
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            // Each branch sets the key before writing the value, so when PutValue runs the key
            // already names the field being written.
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("methodName");
                // methodName is widened to int for writing, and DesrializationCallback reads it
                // back with DeserializeByte.
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, (int)obj.methodName);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("methodName"))
            {
                _buffer.key.Set("objectId");
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.objectId);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("objectId"))
            {
                _buffer.key.Set("ownerId");
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.ownerId);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("ownerId"))
            {
                _buffer.key.Set("target");
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.target);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("target"))
            {
                _buffer.key.Set("simpleData");
                // Subtracting zero and taking the absolute value compares simpleData with exact
                // zero, so 0 and -0 are skipped while every other value, NaN included, is written.
                // The key still moves to "simpleData", so the next call goes on to data whether or
                // not a value was written.
                if (System.Math.Abs(obj.simpleData - 0) == 0)
                {
                    // A skipped simpleData never reaches DesrializationCallback, so on reading the
                    // field keeps whatever value the target object already had.
                    return PrideRen.StreamSerialization.SerializationState.Next;
                }
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.simpleData);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("simpleData"))
            {
                _buffer.key.Set("data");
                // A null list and an empty list are both left out, and the key still advances so
                // that seq follows on the next call. On reading, obj.data then stays as it was on
                // the target object rather than becoming an empty list.
                if (obj.data == null || obj.data.Count == 0)
                {
                    return PrideRen.StreamSerialization.SerializationState.Next;
                }
                // Commons.PutValue is passed as the element writer, so each double of the list is
                // written the same way as a single value.
                PrideRen.StreamSerialization.Commons.PutList<double>(streamComposer, obj.data, PrideRen.StreamSerialization.Commons.PutValue);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("data"))
            {
                _buffer.key.Set("seq");
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.seq);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            // Reached when the key is "seq", or any key that no branch above sets.
            return PrideRen.StreamSerialization.SerializationState.AllDone;
        }
        
        /// <summary>
        /// Binds the per-thread buffer first, because DeserializeContainer drives
        /// DesrializationCallback and that callback reads _buffer. The result of
        /// DeserializeContainer is returned unchanged.
        /// </summary>
        public object Deserialize(PrideRen.StreamSerialization.IStreamParser streamParser)
        {
            PrideRen.StreamSerialization.Commons.GetBuffer(streamParser, ref _buffer);
            return PrideRen.StreamSerialization.Commons.DeserializeContainer(streamParser, this, false);
        }
        
        /// <summary>
        /// Fills an existing object instead of returning a new one. Unlike Serialize, this method
        /// rejects a null object as well as an object of the wrong type.
        /// </summary>
        public void Update(PrideRen.StreamSerialization.IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null)
            {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            PrideRen.StreamSerialization.Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        
        /// <summary>
        /// Handles one key per call and matches fields by name, so the order of keys in the stream
        /// does not matter here. A field whose key never arrives is left untouched on the object.
        /// </summary>
        public void DesrializationCallback(PrideRen.StreamSerialization.IStreamParser streamParser, ref object context)
        {
            // This check runs before context is touched, so a buffer without a key throws even on
            // the first call.
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
            }
            PrideRen.NetModule.StreamTransport.TActionStreamCommand obj;
            // With a null context, the object is created and stored back through ref, so later
            // calls on the same context fill that same instance.
            if (context == null)
            {
                context = obj = new PrideRen.NetModule.StreamTransport.TActionStreamCommand();
            }
            else
            {
                obj = (PrideRen.NetModule.StreamTransport.TActionStreamCommand)context;
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                obj.cmd = PrideRen.StreamSerialization.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("methodName"))
            {
                // The byte from DeserializeByte is assigned directly, which pairs with the int
                // cast applied when writing.
                obj.methodName = PrideRen.StreamSerialization.Commons.DeserializeByte(streamParser);
                return;
            }
            if (key.IsEqual("objectId"))
            {
                obj.objectId = PrideRen.StreamSerialization.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("ownerId"))
            {
                obj.ownerId = PrideRen.StreamSerialization.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("target"))
            {
                obj.target = PrideRen.StreamSerialization.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("simpleData"))
            {
                obj.simpleData = PrideRen.StreamSerialization.Commons.DeserializeDouble(streamParser);
                return;
            }
            if (key.IsEqual("data"))
            {
                // Each element is read with DeserializeDouble into a list that replaces the
                // reference in obj.data instead of being appended to the old list.
                obj.data = PrideRen.StreamSerialization.Commons.GetList<System.Collections.Generic.List<double>, double>(streamParser, PrideRen.StreamSerialization.Commons.DeserializeDouble);
                return;
            }
            if (key.IsEqual("seq"))
            {
                obj.seq = PrideRen.StreamSerialization.Commons.DeserializeInt(streamParser);
                return;
            }
            // An unknown key is logged with the target type, and this method reads nothing from
            // the parser for it.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }

    /// <summary>
    /// Serializer for TDeleteObjectsStreamAnswer, whose single field streamDelete is a list of
    /// TDeleteObjectsStreamCommandData.
    /// </summary>
    public class TDeleteObjectsStreamAnswerStreamSerializer : PrideRen.StreamSerialization.IStreamSerializer
    {
        /// <summary>
        /// global:: names a type in the global namespace, unlike the namespaced
        /// TActionStreamCommand; the exact-type checks work the same way.
        /// </summary>
        private static readonly System.Type _targetType = typeof(global::TDeleteObjectsStreamAnswer);
        
        /// <summary>
        /// This static field belongs to this class only and is separate from the buffer of the
        /// element serializer that writes the list items.
        /// </summary>
        [ThreadStatic]private static PrideRen.StreamSerialization.Buffer _buffer;
        
        public TDeleteObjectsStreamAnswerStreamSerializer()
        { }
        
        public Type GetTargetType()
        {
            return _targetType;
        }
        
        public void Serialize(PrideRen.StreamSerialization.IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            PrideRen.StreamSerialization.Commons.GetBuffer(streamComposer, ref _buffer);
            PrideRen.StreamSerialization.Commons.SerializeObject(streamComposer, this, serializable);
        }
        
        /// <summary>
        /// With one field the state machine has two steps: the empty key writes streamDelete and
        /// returns Next, and any later call returns AllDone. That is why no IdIsKey check is needed
        /// here.
        /// </summary>
        public PrideRen.StreamSerialization.SerializationState SerializationCallback(PrideRen.StreamSerialization.IStreamComposer streamComposer, ref object serializable)
        {
            global::TDeleteObjectsStreamAnswer obj = (global::TDeleteObjectsStreamAnswer)serializable;
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("streamDelete");
                // The list is passed to PutList with no null or empty test, unlike the optional
                // double lists elsewhere. Each element goes through Serialization.Serialize for
                // its own type.
                PrideRen.StreamSerialization.Commons.PutList<global::TDeleteObjectsStreamCommandData>(streamComposer, obj.streamDelete, PrideRen.StreamSerialization.Serialization.Serialize<global::TDeleteObjectsStreamCommandData>);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            return PrideRen.StreamSerialization.SerializationState.AllDone;
        }
        
        public object Deserialize(PrideRen.StreamSerialization.IStreamParser streamParser)
        {
            PrideRen.StreamSerialization.Commons.GetBuffer(streamParser, ref _buffer);
            return PrideRen.StreamSerialization.Commons.DeserializeContainer(streamParser, this, false);
        }
        
        public void Update(PrideRen.StreamSerialization.IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null)
            {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            // Same null and exact-type rules as the Update of the action command serializer.
            PrideRen.StreamSerialization.Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        
        public void DesrializationCallback(PrideRen.StreamSerialization.IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
            }
            global::TDeleteObjectsStreamAnswer obj;
            if (context == null)
            {
                // A fresh answer object is created only when no context was supplied, and it is
                // returned to the caller through ref.
                context = obj = new global::TDeleteObjectsStreamAnswer();
            }
            else
            {
                obj = (global::TDeleteObjectsStreamAnswer)context;
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("streamDelete"))
            {
                // Elements are read back through Serialization.Deserialize for
                // TDeleteObjectsStreamCommandData, which matches the element writer given to
                // PutList.
                obj.streamDelete = PrideRen.StreamSerialization.Commons.GetList<System.Collections.Generic.List<global::TDeleteObjectsStreamCommandData>, global::TDeleteObjectsStreamCommandData>(streamParser, PrideRen.StreamSerialization.Serialization.Deserialize<global::TDeleteObjectsStreamCommandData>);
                return;
            }
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }

    /// <summary>
    /// Serializer for TDeleteObjectsStreamCommandData with two fields: objectId, which is always
    /// written, and ownerId, which is written only when it is not zero.
    /// </summary>
    public class TDeleteObjectsStreamCommandDataStreamSerializer : PrideRen.StreamSerialization.IStreamSerializer
    {
        private static readonly System.Type _targetType = typeof(global::TDeleteObjectsStreamCommandData);
        
        [ThreadStatic]private static PrideRen.StreamSerialization.Buffer _buffer;
        
        public TDeleteObjectsStreamCommandDataStreamSerializer()
        { }
        
        public Type GetTargetType()
        {
            return _targetType;
        }
        
        public void Serialize(PrideRen.StreamSerialization.IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            PrideRen.StreamSerialization.Commons.GetBuffer(streamComposer, ref _buffer);
            PrideRen.StreamSerialization.Commons.SerializeObject(streamComposer, this, serializable);
        }
        
        public PrideRen.StreamSerialization.SerializationState SerializationCallback(PrideRen.StreamSerialization.IStreamComposer streamComposer, ref object serializable)
        {
            global::TDeleteObjectsStreamCommandData obj = (global::TDeleteObjectsStreamCommandData)serializable;
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("objectId");
                // objectId is widened to int on the way out and read back with DeserializeByte in
                // DesrializationCallback.
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, (int)obj.objectId);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("objectId"))
            {
                _buffer.key.Set("ownerId");
                // A zero ownerId is left out, but the key still moves to "ownerId", so the next
                // call ends the object. A reader then leaves ownerId as the target object already
                // had it.
                if (obj.ownerId == 0)
                {
                    return PrideRen.StreamSerialization.SerializationState.Next;
                }
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.ownerId);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            // After "ownerId" no branch matches, so one object takes two Next results and then
            // AllDone on the third call.
            return PrideRen.StreamSerialization.SerializationState.AllDone;
        }
        
        public object Deserialize(PrideRen.StreamSerialization.IStreamParser streamParser)
        {
            PrideRen.StreamSerialization.Commons.GetBuffer(streamParser, ref _buffer);
            return PrideRen.StreamSerialization.Commons.DeserializeContainer(streamParser, this, false);
        }
        
        public void Update(PrideRen.StreamSerialization.IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null)
            {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            PrideRen.StreamSerialization.Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        
        public void DesrializationCallback(PrideRen.StreamSerialization.IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
            }
            global::TDeleteObjectsStreamCommandData obj;
            if (context == null)
            {
                // Created on the first key when no context object was given; every later key fills
                // the same instance.
                context = obj = new global::TDeleteObjectsStreamCommandData();
            }
            else
            {
                obj = (global::TDeleteObjectsStreamCommandData)context;
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("objectId"))
            {
                // The byte read here pairs with the int cast used when writing objectId.
                obj.objectId = PrideRen.StreamSerialization.Commons.DeserializeByte(streamParser);
                return;
            }
            if (key.IsEqual("ownerId"))
            {
                obj.ownerId = PrideRen.StreamSerialization.Commons.DeserializeInt(streamParser);
                return;
            }
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }

    /// <summary>
    /// Serializer for TDeleteObjectsStreamCommand: cmd, then the objects list, then seq. It has the
    /// same shape as the instantiate command serializer at the end.
    /// </summary>
    public class TDeleteObjectsStreamCommandStreamSerializer : PrideRen.StreamSerialization.IStreamSerializer
    {
        private static readonly System.Type _targetType = typeof(global::TDeleteObjectsStreamCommand);
        
        [ThreadStatic]private static PrideRen.StreamSerialization.Buffer _buffer;
        
        public TDeleteObjectsStreamCommandStreamSerializer()
        { }
        
        public Type GetTargetType()
        {
            return _targetType;
        }
        
        public void Serialize(PrideRen.StreamSerialization.IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            PrideRen.StreamSerialization.Commons.GetBuffer(streamComposer, ref _buffer);
            PrideRen.StreamSerialization.Commons.SerializeObject(streamComposer, this, serializable);
        }
        
        public PrideRen.StreamSerialization.SerializationState SerializationCallback(
            PrideRen.StreamSerialization.IStreamComposer streamComposer, ref object serializable)
        {
            global::TDeleteObjectsStreamCommand obj = (global::TDeleteObjectsStreamCommand)serializable;
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.cmd);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("objects");
                // objects is written whether or not it is empty, each element by the
                // TDeleteObjectsStreamCommandData serializer. seq follows on the next call because
                // the key is now "objects".
                PrideRen.StreamSerialization.Commons.PutList<global::TDeleteObjectsStreamCommandData>(streamComposer, obj.objects,
                    PrideRen.StreamSerialization.Serialization.Serialize<global::TDeleteObjectsStreamCommandData>);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("objects"))
            {
                _buffer.key.Set("seq");
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.seq);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            // Reached on the fourth call, once the key reads "seq".
            return PrideRen.StreamSerialization.SerializationState.AllDone;
        }
        
        public object Deserialize(PrideRen.StreamSerialization.IStreamParser streamParser)
        {
            PrideRen.StreamSerialization.Commons.GetBuffer(streamParser, ref _buffer);
            return PrideRen.StreamSerialization.Commons.DeserializeContainer(streamParser, this, false);
        }
        
        public void Update(PrideRen.StreamSerialization.IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null)
            {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            PrideRen.StreamSerialization.Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        
        public void DesrializationCallback(PrideRen.StreamSerialization.IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
            }
            global::TDeleteObjectsStreamCommand obj;
            if (context == null)
            {
                // Created only when context is null, so Update can reuse an object the caller
                // already holds.
                context = obj = new global::TDeleteObjectsStreamCommand();
            }
            else
            {
                obj = (global::TDeleteObjectsStreamCommand)context;
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                obj.cmd = PrideRen.StreamSerialization.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("objects"))
            {
                // The list read here replaces the reference in obj.objects, and each element is
                // built by the element type's own Deserialize.
                obj.objects = PrideRen.StreamSerialization.Commons.GetList<System.Collections.Generic.List<global::TDeleteObjectsStreamCommandData>, global::TDeleteObjectsStreamCommandData>(streamParser, PrideRen.StreamSerialization.Serialization.Deserialize<global::TDeleteObjectsStreamCommandData>);
                return;
            }
            if (key.IsEqual("seq"))
            {
                obj.seq = PrideRen.StreamSerialization.Commons.DeserializeInt(streamParser);
                return;
            }
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }

    /// <summary>
    /// Serializer for TInstObjectsStreamAnswer. It mirrors the delete answer but holds a list of
    /// TInstObjectsStreamCommandData under the key "streamInst".
    /// </summary>
    public class TInstObjectsStreamAnswerStreamSerializer : PrideRen.StreamSerialization.IStreamSerializer
    {
        private static readonly System.Type _targetType = typeof(global::TInstObjectsStreamAnswer);
        
        [ThreadStatic]private static PrideRen.StreamSerialization.Buffer _buffer;
        
        public TInstObjectsStreamAnswerStreamSerializer()
        { }
        
        public Type GetTargetType()
        {
            return _targetType;
        }
        
        public void Serialize(PrideRen.StreamSerialization.IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            PrideRen.StreamSerialization.Commons.GetBuffer(streamComposer, ref _buffer);
            PrideRen.StreamSerialization.Commons.SerializeObject(streamComposer, this, serializable);
        }
        
        public PrideRen.StreamSerialization.SerializationState SerializationCallback(
            PrideRen.StreamSerialization.IStreamComposer streamComposer, ref object serializable)
        {
            global::TInstObjectsStreamAnswer obj = (global::TInstObjectsStreamAnswer)serializable;
            // First call only: it writes the whole list and sets the key, so every later call
            // falls through to AllDone.
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("streamInst");
                PrideRen.StreamSerialization.Commons.PutList<global::TInstObjectsStreamCommandData>(streamComposer,
                    obj.streamInst, PrideRen.StreamSerialization.Serialization.Serialize<global::TInstObjectsStreamCommandData>);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            return PrideRen.StreamSerialization.SerializationState.AllDone;
        }
        
        public object Deserialize(PrideRen.StreamSerialization.IStreamParser streamParser)
        {
            PrideRen.StreamSerialization.Commons.GetBuffer(streamParser, ref _buffer);
            return PrideRen.StreamSerialization.Commons.DeserializeContainer(streamParser, this, false);
        }
        
        public void Update(PrideRen.StreamSerialization.IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null)
            {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            PrideRen.StreamSerialization.Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        
        public void DesrializationCallback(PrideRen.StreamSerialization.IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
            }
            global::TInstObjectsStreamAnswer obj;
            if (context == null)
            {
                context = obj = new global::TInstObjectsStreamAnswer();
            }
            else
            {
                obj = (global::TInstObjectsStreamAnswer)context;
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("streamInst"))
            {
                // Element reader matching the writer above; the new list replaces obj.streamInst.
                obj.streamInst = PrideRen.StreamSerialization.Commons.GetList<System.Collections.Generic.List<global::TInstObjectsStreamCommandData>, global::TInstObjectsStreamCommandData>(streamParser,
                    PrideRen.StreamSerialization.Serialization.Deserialize<global::TInstObjectsStreamCommandData>);
                return;
            }
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }

    /// <summary>
    /// Serializer for TInstObjectsStreamCommandData with six fields in the order objectId, ownerId,
    /// position, rotation, userData, prefab. Of these, ownerId and userData may be left out.
    /// </summary>
    public class TInstObjectsStreamCommandDataStreamSerializer : PrideRen.StreamSerialization.IStreamSerializer
    {
        private static readonly System.Type _targetType = typeof(global::TInstObjectsStreamCommandData);
        
        [ThreadStatic]private static PrideRen.StreamSerialization.Buffer _buffer;
        
        public TInstObjectsStreamCommandDataStreamSerializer()
        { }
        
        public Type GetTargetType()
        {
            return _targetType;
        }
        
        public void Serialize(PrideRen.StreamSerialization.IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            PrideRen.StreamSerialization.Commons.GetBuffer(streamComposer, ref _buffer);
            PrideRen.StreamSerialization.Commons.SerializeObject(streamComposer, this, serializable);
        }
        
        public PrideRen.StreamSerialization.SerializationState SerializationCallback(
            PrideRen.StreamSerialization.IStreamComposer streamComposer, ref object serializable)
        {
            global::TInstObjectsStreamCommandData obj = (global::TInstObjectsStreamCommandData)serializable;
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("objectId");
                // objectId is widened to int for writing and read back with DeserializeByte.
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, (int)obj.objectId);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("objectId"))
            {
                _buffer.key.Set("ownerId");
                // A zero ownerId is skipped, and the key still moves on, so the next call writes
                // position.
                if (obj.ownerId == 0)
                {
                    return PrideRen.StreamSerialization.SerializationState.Next;
                }
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.ownerId);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("ownerId"))
            {
                _buffer.key.Set("position");
                // position and rotation are nested objects written through their own serializers
                // via Serialization.Serialize, with no null check in this method.
                PrideRen.StreamSerialization.Serialization.Serialize<global::StreamSerializationVector3>(streamComposer, obj.position);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("position"))
            {
                _buffer.key.Set("rotation");
                PrideRen.StreamSerialization.Serialization.Serialize<global::StreamSerializationQuaternion>(streamComposer, obj.rotation);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("rotation"))
            {
                _buffer.key.Set("userData");
                // A null or empty userData list is left out, and a reader keeps the field as the
                // target object had it.
                if (obj.userData == null || obj.userData.Count == 0)
                {
                    return PrideRen.StreamSerialization.SerializationState.Next;
                }
                PrideRen.StreamSerialization.Commons.PutList<double>(streamComposer, obj.userData, PrideRen.StreamSerialization.Commons.PutValue);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("userData"))
            {
                _buffer.key.Set("prefab");
                // prefab goes out as an int and comes back through DeserializeByte.
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, (int)obj.prefab);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            // Example: with ownerId 0 and an empty userData, the calls write objectId, skip
            // ownerId, write position and rotation, skip userData and write prefab. The seventh
            // call returns AllDone, and only four values reach the stream.
            return PrideRen.StreamSerialization.SerializationState.AllDone;
        }
        
        public object Deserialize(PrideRen.StreamSerialization.IStreamParser streamParser)
        {
            PrideRen.StreamSerialization.Commons.GetBuffer(streamParser, ref _buffer);
            return PrideRen.StreamSerialization.Commons.DeserializeContainer(streamParser, this, false);
        }
        
        public void Update(PrideRen.StreamSerialization.IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null)
            {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            PrideRen.StreamSerialization.Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        
        public void DesrializationCallback(PrideRen.StreamSerialization.IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
            }
            global::TInstObjectsStreamCommandData obj;
            if (context == null)
            {
                // The first key without a context creates the object, and later keys fill it
                // through context.
                context = obj = new global::TInstObjectsStreamCommandData();
            }
            else
            {
                obj = (global::TInstObjectsStreamCommandData)context;
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("objectId"))
            {
                obj.objectId = PrideRen.StreamSerialization.Commons.DeserializeByte(streamParser);
                return;
            }
            if (key.IsEqual("ownerId"))
            {
                obj.ownerId = PrideRen.StreamSerialization.Commons.DeserializeInt(streamParser);
                return;
            }
            if (key.IsEqual("position"))
            {
                // A new Vector3 object is read by its own serializer and assigned, replacing any
                // previous position.
                obj.position = PrideRen.StreamSerialization.Serialization.Deserialize<global::StreamSerializationVector3>(streamParser);
                return;
            }
            if (key.IsEqual("rotation"))
            {
                obj.rotation = PrideRen.StreamSerialization.Serialization.Deserialize<global::StreamSerializationQuaternion>(streamParser);
                return;
            }
            if (key.IsEqual("userData"))
            {
                // Read element by element with DeserializeDouble; this only runs when the writer
                // found a non-empty list.
                obj.userData = PrideRen.StreamSerialization.Commons.GetList<System.Collections.Generic.List<double>, double>(streamParser, PrideRen.StreamSerialization.Commons.DeserializeDouble);
                return;
            }
            if (key.IsEqual("prefab"))
            {
                // The byte read here pairs with the int cast applied to prefab when writing.
                obj.prefab = PrideRen.StreamSerialization.Commons.DeserializeByte(streamParser);
                return;
            }
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }

    /// <summary>
    /// Serializer for TInstObjectsStreamCommand, writing cmd, the objects list and seq in that
    /// order, the same sequence as the delete command serializer.
    /// </summary>
    public class TInstObjectsStreamCommandStreamSerializer : PrideRen.StreamSerialization.IStreamSerializer
    {
        private static readonly System.Type _targetType = typeof(global::TInstObjectsStreamCommand);
        
        [ThreadStatic]private static PrideRen.StreamSerialization.Buffer _buffer;
        
        public TInstObjectsStreamCommandStreamSerializer()
        { }
        
        public Type GetTargetType()
        {
            return _targetType;
        }
        
        public void Serialize(PrideRen.StreamSerialization.IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            PrideRen.StreamSerialization.Commons.GetBuffer(streamComposer, ref _buffer);
            PrideRen.StreamSerialization.Commons.SerializeObject(streamComposer, this, serializable);
        }
        
        public PrideRen.StreamSerialization.SerializationState SerializationCallback(
            PrideRen.StreamSerialization.IStreamComposer streamComposer, ref object serializable)
        {
            global::TInstObjectsStreamCommand obj = (global::TInstObjectsStreamCommand)serializable;
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.cmd);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("objects");
                // Written without a null or empty test; each element is handed to the
                // TInstObjectsStreamCommandData serializer through Serialization.Serialize.
                PrideRen.StreamSerialization.Commons.PutList<global::TInstObjectsStreamCommandData>(streamComposer, obj.objects,
                    PrideRen.StreamSerialization.Serialization.Serialize<global::TInstObjectsStreamCommandData>);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            if (key.IsEqual("objects"))
            {
                _buffer.key.Set("seq");
                PrideRen.StreamSerialization.Commons.PutValue(streamComposer, obj.seq);
                return PrideRen.StreamSerialization.SerializationState.Next;
            }
            // Three fields give three Next results, and the call after seq returns AllDone.
            return PrideRen.StreamSerialization.SerializationState.AllDone;
        }
        
        public object Deserialize(PrideRen.StreamSerialization.IStreamParser streamParser)
        {
            PrideRen.StreamSerialization.Commons.GetBuffer(streamParser, ref _buffer);
            return PrideRen.StreamSerialization.Commons.DeserializeContainer(streamParser, this, false);
        }
        
        public void Update(PrideRen.StreamSerialization.IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null)
            {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            PrideRen.StreamSerialization.Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        
        public void DesrializationCallback(PrideRen.StreamSerialization.IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
            {
                throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
            }
            global::TInstObjectsStreamCommand obj;
            if (context == null)
            {
                // Created when no context object was passed in; Update instead supplies the
                // existing object.
                context = obj = new global::TInstObjectsStreamCommand();
            }
            else
            {
                obj = (global::TInstObjectsStreamCommand)context;
            }
            PrideRen.StreamSerialization.Buffer.KeyString key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                obj.cmd = PrideRen.StreamSerialization.Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("objects"))
            {
                // Each element is rebuilt by the data serializer's Deserialize, and the new list
                // replaces obj.objects.
                obj.objects = PrideRen.StreamSerialization.Commons.GetList<System.Collections.Generic.List<global::TInstObjectsStreamCommandData>, global::TInstObjectsStreamCommandData>(streamParser,
                    PrideRen.StreamSerialization.Serialization.Deserialize<global::TInstObjectsStreamCommandData>);
                return;
            }
            if (key.IsEqual("seq"))
            {
                obj.seq = PrideRen.StreamSerialization.Commons.DeserializeInt(streamParser);
                return;
            }
            // An unmatched key is only logged, and this method reads nothing from the parser for
            // it.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }
}
