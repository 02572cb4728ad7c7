/*
 * Pairs gameplay command types with serializers that write each command to an IStreamComposer and
 * read it back from an IStreamParser as a sequence of named fields. Writing is a key-driven state
 * machine: Serialize passes the object and this serializer to Commons.SerializeObject, and each
 * SerializationCallback call moves a per-thread buffer key to the next field name, writes that one
 * value and returns SERIALIZED, until no field follows and it returns DONE. Reading goes the other
 * way: Deserialize or Update start a container pass through Commons, and DesrializationCallback
 * finds the buffer key naming one field, which it reads into a new or supplied object.
 * Commons.GetBuffer must fill the thread-static buffer before either pass, because both callbacks
 * read it. SendFPSStreamCommand nests its ping and FPS objects through the generic Serialization
 * entry points.
 */
#pragma warning disable 109
using PrideRen.NetModule.StreamTransport.Commands.gameplay;

namespace PrideRen.StreamSerialization.Codegen {
    /// <summary>
    /// Handles SelectSupplyItemStreamCommand, whose wire fields are cmd (string), itemTplId (int)
    /// and seq (int), written in that order.
    /// </summary>
    public class SelectSupplyItemStreamCommandStreamSerializer : IStreamSerializer
    {
        /// <summary>
        /// Returns the one exact type this serializer accepts, the same cached value that Serialize
        /// and Update compare against.
        /// </summary>
        public System.Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            // The check uses exact type equality, so an instance of a subclass is rejected as
            // well. A null object passes the check and goes on to SerializeObject.
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            // GetBuffer assigns the thread-static _buffer through ref before the pass starts.
            // SerializationCallback reads _buffer.key on every call, so without this step it would
            // work from whatever buffer this thread held last.
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }
        /// <summary>
        /// Writes one field per call and keeps its position in _buffer.key. Example: the first call
        /// sees an empty key, sets "cmd" and writes cmd. The second sees "cmd", sets "itemTplId"
        /// and writes it. The third sees "itemTplId", sets "seq" and writes it. The fourth sees
        /// "seq", matches no branch and returns DONE. Three fields take four calls.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            SelectSupplyItemStreamCommand commandObject = (SelectSupplyItemStreamCommand) serializable;
            // An empty key marks the first call of a pass. The key is set before the value is
            // written, so after each call it names the field that was just written.
            if (_buffer.key.IsEmpty()) { _buffer.key.Set("cmd"); Commons.PutValue(streamComposer, commandObject.cmd); return SerializationState.SERIALIZED; }
            // Past the first field the buffer must be in key mode. If it is not, the method throws
            // and reports the buffer's index rather than a key.
            if (!_buffer.IdIsKey)      { throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); }
            Buffer.KeyString bufferKey = _buffer.key;
            // Each branch matches the previous field's name and writes its successor, so the order
            // of these branches is the wire order. Adding a field means a new branch plus changing
            // the name that the following branch waits for.
            if (bufferKey.IsEqual("cmd")) { _buffer.key.Set("itemTplId"); Commons.PutValue(streamComposer, commandObject.itemTplId); return SerializationState.SERIALIZED; }
            if (bufferKey.IsEqual("itemTplId")) { _buffer.key.Set("seq"); Commons.PutValue(streamComposer, commandObject.seq); return SerializationState.SERIALIZED; }
            // Reached when the key is "seq", the last field, or any name not tested above. The
            // pass then ends without writing anything more.
            return SerializationState.DONE;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            // The parse side needs the same buffer setup as Serialize, because
            // DesrializationCallback reads _buffer.key for each field.
            Commons.GetBuffer(streamParser, ref _buffer);
            // The container is parsed with this serializer as its callback target. The result
            // comes back typed as object.
            return Commons.DeserializeContainer(streamParser, this, false);
        }
        /// <summary>
        /// Fills an already existing instance instead of creating one. For that reason it demands a
        /// non-null object of the exact target type.
        /// </summary>
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            // The type check above lets null through, so null is rejected here. An update has
            // nothing to write into without an instance.
            if (serializable == null) {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            // This call does not go through GetBuffer first, unlike Deserialize.
            Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        /// <summary>
        /// Reads exactly one field value per call, chosen by the key the buffer currently holds.
        /// Several calls together build up one command.
        /// </summary>
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            // There is no empty-key start state on this side. Every call must arrive with the
            // buffer already in key mode, or the method throws and includes the context in the
            // message.
            if (!_buffer.IdIsKey) { throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context)); }
            SelectSupplyItemStreamCommand commandObject;
            // A null context means no object exists yet. The new instance is written back through
            // ref so that later calls for the same container fill that same object. Any field the
            // stream never names keeps its constructor value.
            if (context == null) { context = commandObject = new SelectSupplyItemStreamCommand(); } else { commandObject = (SelectSupplyItemStreamCommand) context; }
            Buffer.KeyString bufferKey = _buffer.key;
            // Keys are matched regardless of order, so fields may arrive in any order. A repeated
            // key overwrites the earlier value. Each reader must match the type PutValue wrote:
            // string for cmd and int for the rest.
            if (bufferKey.IsEqual("cmd")) { commandObject.cmd = Commons.DeserializeString(streamParser); return; }
            if (bufferKey.IsEqual("itemTplId")) { commandObject.itemTplId = Commons.DeserializeInt(streamParser); return; }
            if (bufferKey.IsEqual("seq")) { commandObject.seq = Commons.DeserializeInt(streamParser); return; }
            // An unknown key is only logged. The method returns without reading a value from
            // streamParser, and the object is left unchanged.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferKey);
        }

        /// <summary>
        /// ThreadStatic gives each thread its own copy, and each serializer class has its own
        /// static field. Until GetBuffer assigns it on a thread, that thread sees the field's
        /// default value.
        /// </summary>
        [System.ThreadStaticAttribute] private static Buffer _buffer;
        /// <summary>
        /// Evaluated once per class and used for every type check and message.
        /// </summary>
        private readonly static System.Type _targetType = typeof(SelectSupplyItemStreamCommand);
    }
    /// <summary>
    /// Handles SelectWeaponSlotCommand, whose wire fields are cmd, slotId, empty and seq, in that
    /// order. Here empty is a bool value.
    /// </summary>
    public class SelectWeaponSlotCommandStreamSerializer : IStreamSerializer
    {
        public System.Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            // The buffer is prepared first because SerializationCallback depends on _buffer.key
            // starting from this pass's state.
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            SelectWeaponSlotCommand commandObject = (SelectWeaponSlotCommand) serializable;
            // The first call sets the key to "cmd" and writes the command name. Four fields take
            // five calls before DONE.
            if (_buffer.key.IsEmpty()) { _buffer.key.Set("cmd"); Commons.PutValue(streamComposer, commandObject.cmd); return SerializationState.SERIALIZED; }
            if (!_buffer.IdIsKey)      { throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); }
            Buffer.KeyString bufferKey = _buffer.key;
            if (bufferKey.IsEqual("cmd")) { _buffer.key.Set("slotId"); Commons.PutValue(streamComposer, commandObject.slotId); return SerializationState.SERIALIZED; }
            // The empty value is written with PutValue and must be read back with DeserializeBool.
            // Changing its type needs both sides changed together.
            if (bufferKey.IsEqual("slotId")) { _buffer.key.Set("empty"); Commons.PutValue(streamComposer, commandObject.empty); return SerializationState.SERIALIZED; }
            if (bufferKey.IsEqual("empty")) { _buffer.key.Set("seq"); Commons.PutValue(streamComposer, commandObject.seq); return SerializationState.SERIALIZED; }
            // Reached after "seq" or on any unmatched key.
            return SerializationState.DONE;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            // Same buffer setup as Serialize; DesrializationCallback reads the key it leaves in
            // place.
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            // Null passes the type check above, so it is refused here because there is no instance
            // to update.
            if (serializable == null) {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            // Requires key mode on every call, with no empty-key start state.
            if (!_buffer.IdIsKey) { throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context)); }
            SelectWeaponSlotCommand commandObject;
            // Built with the parameterless constructor when no context is supplied. The ref
            // assignment keeps the same object across field calls.
            if (context == null) { context = commandObject = new SelectWeaponSlotCommand(); } else { commandObject = (SelectWeaponSlotCommand) context; }
            Buffer.KeyString bufferKey = _buffer.key;
            if (bufferKey.IsEqual("cmd")) { commandObject.cmd = Commons.DeserializeString(streamParser); return; }
            if (bufferKey.IsEqual("slotId")) { commandObject.slotId = Commons.DeserializeInt(streamParser); return; }
            // The only bool field among these command types. Every other field here is read as an
            // int or a string.
            if (bufferKey.IsEqual("empty")) { commandObject.empty = Commons.DeserializeBool(streamParser); return; }
            if (bufferKey.IsEqual("seq")) { commandObject.seq = Commons.DeserializeInt(streamParser); return; }
            // Unknown keys are logged and skipped, and no value is read here.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferKey);
        }

        /// <summary>
        /// Per-thread and per-class buffer, assigned by GetBuffer at the start of each pass.
        /// </summary>
        [System.ThreadStaticAttribute] private static Buffer _buffer;
        private readonly static System.Type _targetType = typeof(SelectWeaponSlotCommand);
    }
    /// <summary>
    /// Handles SelectWeaponSlotLuasrvCommand, with wire fields cmd, slotId and seq. It is the same
    /// shape as SelectWeaponSlotCommand without the empty flag.
    /// </summary>
    public class SelectWeaponSlotLuasrvCommandStreamSerializer : IStreamSerializer
    {
        public System.Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            SelectWeaponSlotLuasrvCommand commandObject = (SelectWeaponSlotLuasrvCommand) serializable;
            // The first call writes cmd. After "seq" the next call returns DONE, so three fields
            // take four calls.
            if (_buffer.key.IsEmpty()) { _buffer.key.Set("cmd"); Commons.PutValue(streamComposer, commandObject.cmd); return SerializationState.SERIALIZED; }
            if (!_buffer.IdIsKey)      { throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); }
            Buffer.KeyString bufferKey = _buffer.key;
            if (bufferKey.IsEqual("cmd")) { _buffer.key.Set("slotId"); Commons.PutValue(streamComposer, commandObject.slotId); return SerializationState.SERIALIZED; }
            // seq follows slotId directly because this command has no empty field.
            if (bufferKey.IsEqual("slotId")) { _buffer.key.Set("seq"); Commons.PutValue(streamComposer, commandObject.seq); return SerializationState.SERIALIZED; }
            return SerializationState.DONE;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null) {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            // Fills the supplied instance in place through the key callbacks.
            Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey) { throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context)); }
            SelectWeaponSlotLuasrvCommand commandObject;
            // This type is built with a constructor argument of 0 when the context is null. Fields
            // the stream supplies overwrite whatever that constructor set, and absent fields keep
            // it.
            if (context == null) { context = commandObject = new SelectWeaponSlotLuasrvCommand(0); } else { commandObject = (SelectWeaponSlotLuasrvCommand) context; }
            Buffer.KeyString bufferKey = _buffer.key;
            if (bufferKey.IsEqual("cmd")) { commandObject.cmd = Commons.DeserializeString(streamParser); return; }
            if (bufferKey.IsEqual("slotId")) { commandObject.slotId = Commons.DeserializeInt(streamParser); return; }
            // seq is read as an int, matching the int written by PutValue.
            if (bufferKey.IsEqual("seq")) { commandObject.seq = Commons.DeserializeInt(streamParser); return; }
            // Unmatched keys are logged and nothing is consumed here.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferKey);
        }

        [System.ThreadStaticAttribute] private static Buffer _buffer;
        private readonly static System.Type _targetType = typeof(SelectWeaponSlotLuasrvCommand);
    }
    /// <summary>
    /// Handles SendChatMessageLuasrvCommand, with wire fields cmd, text, channel and seq. Both cmd
    /// and text are strings.
    /// </summary>
    public class SendChatMessageLuasrvCommandStreamSerializer : IStreamSerializer
    {
        public System.Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            SendChatMessageLuasrvCommand commandObject = (SendChatMessageLuasrvCommand) serializable;
            if (_buffer.key.IsEmpty()) { _buffer.key.Set("cmd"); Commons.PutValue(streamComposer, commandObject.cmd); return SerializationState.SERIALIZED; }
            if (!_buffer.IdIsKey)      { throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); }
            Buffer.KeyString bufferKey = _buffer.key;
            // text is written right after cmd, and channel follows it. The order is fixed only by
            // these branches.
            if (bufferKey.IsEqual("cmd")) { _buffer.key.Set("text"); Commons.PutValue(streamComposer, commandObject.text); return SerializationState.SERIALIZED; }
            if (bufferKey.IsEqual("text")) { _buffer.key.Set("channel"); Commons.PutValue(streamComposer, commandObject.channel); return SerializationState.SERIALIZED; }
            if (bufferKey.IsEqual("channel")) { _buffer.key.Set("seq"); Commons.PutValue(streamComposer, commandObject.seq); return SerializationState.SERIALIZED; }
            // Four fields take five calls, with DONE on the call after "seq".
            return SerializationState.DONE;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null) {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            // Update fills the given chat command through the key callbacks.
            Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey) { throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context)); }
            SendChatMessageLuasrvCommand commandObject;
            // Built with the constructor arguments null and 0 when no context is supplied. Stream
            // values then overwrite the fields they name.
            if (context == null) { context = commandObject = new SendChatMessageLuasrvCommand(null, 0); } else { commandObject = (SendChatMessageLuasrvCommand) context; }
            Buffer.KeyString bufferKey = _buffer.key;
            if (bufferKey.IsEqual("cmd")) { commandObject.cmd = Commons.DeserializeString(streamParser); return; }
            // text goes through the string reader, and channel and seq through the int reader.
            if (bufferKey.IsEqual("text")) { commandObject.text = Commons.DeserializeString(streamParser); return; }
            if (bufferKey.IsEqual("channel")) { commandObject.channel = Commons.DeserializeInt(streamParser); return; }
            if (bufferKey.IsEqual("seq")) { commandObject.seq = Commons.DeserializeInt(streamParser); return; }
            // Unmatched keys are logged and skipped.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferKey);
        }

        [System.ThreadStaticAttribute] private static Buffer _buffer;
        private readonly static System.Type _targetType = typeof(SendChatMessageLuasrvCommand);
    }
    /// <summary>
    /// Handles SendFPSStreamCommandFPS, which has no cmd field. Its four int fields cur, min, max
    /// and fpsLimit are written in that order. SendFPSStreamCommand carries it as a nested value.
    /// </summary>
    public class SendFPSStreamCommandFPSStreamSerializer : IStreamSerializer
    {
        public System.Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            SendFPSStreamCommandFPS commandObject = (SendFPSStreamCommandFPS) serializable;
            // The state machine starts at "cur" instead of "cmd", because this type is a nested
            // value and not a command of its own.
            if (_buffer.key.IsEmpty()) { _buffer.key.Set("cur"); Commons.PutValue(streamComposer, commandObject.cur); return SerializationState.SERIALIZED; }
            if (!_buffer.IdIsKey)      { throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); }
            Buffer.KeyString bufferKey = _buffer.key;
            if (bufferKey.IsEqual("cur")) { _buffer.key.Set("min"); Commons.PutValue(streamComposer, commandObject.min); return SerializationState.SERIALIZED; }
            if (bufferKey.IsEqual("min")) { _buffer.key.Set("max"); Commons.PutValue(streamComposer, commandObject.max); return SerializationState.SERIALIZED; }
            // fpsLimit is the last field. The call after it returns DONE, so four fields take five
            // calls.
            if (bufferKey.IsEqual("max")) { _buffer.key.Set("fpsLimit"); Commons.PutValue(streamComposer, commandObject.fpsLimit); return SerializationState.SERIALIZED; }
            return SerializationState.DONE;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null) {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey) { throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context)); }
            SendFPSStreamCommandFPS commandObject;
            // Built with the parameterless constructor when no context is supplied.
            if (context == null) { context = commandObject = new SendFPSStreamCommandFPS(); } else { commandObject = (SendFPSStreamCommandFPS) context; }
            Buffer.KeyString bufferKey = _buffer.key;
            if (bufferKey.IsEqual("cur")) { commandObject.cur = Commons.DeserializeInt(streamParser); return; }
            if (bufferKey.IsEqual("min")) { commandObject.min = Commons.DeserializeInt(streamParser); return; }
            if (bufferKey.IsEqual("max")) { commandObject.max = Commons.DeserializeInt(streamParser); return; }
            // Every field of this type is read as an int.
            if (bufferKey.IsEqual("fpsLimit")) { commandObject.fpsLimit = Commons.DeserializeInt(streamParser); return; }
            // Unmatched keys are logged and skipped.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferKey);
        }

        [System.ThreadStaticAttribute] private static Buffer _buffer;
        private readonly static System.Type _targetType = typeof(SendFPSStreamCommandFPS);
    }
    /// <summary>
    /// Handles SendFPSStreamCommandPing, with three int fields cur, min and max. It matches the FPS
    /// shape without fpsLimit.
    /// </summary>
    public class SendFPSStreamCommandPingStreamSerializer : IStreamSerializer
    {
        public System.Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            SendFPSStreamCommandPing commandObject = (SendFPSStreamCommandPing) serializable;
            // Starts at "cur", as with the FPS type, since there is no cmd field.
            if (_buffer.key.IsEmpty()) { _buffer.key.Set("cur"); Commons.PutValue(streamComposer, commandObject.cur); return SerializationState.SERIALIZED; }
            if (!_buffer.IdIsKey)      { throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); }
            Buffer.KeyString bufferKey = _buffer.key;
            if (bufferKey.IsEqual("cur")) { _buffer.key.Set("min"); Commons.PutValue(streamComposer, commandObject.min); return SerializationState.SERIALIZED; }
            if (bufferKey.IsEqual("min")) { _buffer.key.Set("max"); Commons.PutValue(streamComposer, commandObject.max); return SerializationState.SERIALIZED; }
            // Reached after "max", so three fields take four calls.
            return SerializationState.DONE;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null) {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey) { throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context)); }
            SendFPSStreamCommandPing commandObject;
            // Built with the parameterless constructor when no context is supplied.
            if (context == null) { context = commandObject = new SendFPSStreamCommandPing(); } else { commandObject = (SendFPSStreamCommandPing) context; }
            Buffer.KeyString bufferKey = _buffer.key;
            if (bufferKey.IsEqual("cur")) { commandObject.cur = Commons.DeserializeInt(streamParser); return; }
            if (bufferKey.IsEqual("min")) { commandObject.min = Commons.DeserializeInt(streamParser); return; }
            if (bufferKey.IsEqual("max")) { commandObject.max = Commons.DeserializeInt(streamParser); return; }
            // Unmatched keys are logged and skipped.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferKey);
        }

        [System.ThreadStaticAttribute] private static Buffer _buffer;
        private readonly static System.Type _targetType = typeof(SendFPSStreamCommandPing);
    }
    /// <summary>
    /// Handles SendFPSStreamCommand, with wire fields cmd, ping, fps and seq. ping and fps are
    /// whole nested objects and not scalar values.
    /// </summary>
    public class SendFPSStreamCommandStreamSerializer : IStreamSerializer
    {
        public System.Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            SendFPSStreamCommand commandObject = (SendFPSStreamCommand) serializable;
            if (_buffer.key.IsEmpty()) { _buffer.key.Set("cmd"); Commons.PutValue(streamComposer, commandObject.cmd); return SerializationState.SERIALIZED; }
            if (!_buffer.IdIsKey)      { throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); }
            Buffer.KeyString bufferKey = _buffer.key;
            // The key is set to "ping" and then the whole ping object is written through
            // Serialization.Serialize in this single step. The next call relies on _buffer.key
            // still reading "ping" after the nested call returns.
            if (bufferKey.IsEqual("cmd")) { _buffer.key.Set("ping"); Serialization.Serialize<SendFPSStreamCommandPing>(streamComposer, commandObject.ping); return SerializationState.SERIALIZED; }
            // fps is written as one nested step in the same way, directly after ping.
            if (bufferKey.IsEqual("ping")) { _buffer.key.Set("fps"); Serialization.Serialize<SendFPSStreamCommandFPS>(streamComposer, commandObject.fps); return SerializationState.SERIALIZED; }
            // seq is a plain int written after both nested objects, and the call after it returns
            // DONE.
            if (bufferKey.IsEqual("fps")) { _buffer.key.Set("seq"); Commons.PutValue(streamComposer, commandObject.seq); return SerializationState.SERIALIZED; }
            return SerializationState.DONE;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null) {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            // During an update, nested fields are still replaced as whole objects, because the
            // ping and fps branches below assign fresh results.
            Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey) { throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context)); }
            SendFPSStreamCommand commandObject;
            // Built with the parameterless constructor when no context is supplied.
            if (context == null) { context = commandObject = new SendFPSStreamCommand(); } else { commandObject = (SendFPSStreamCommand) context; }
            Buffer.KeyString bufferKey = _buffer.key;
            if (bufferKey.IsEqual("cmd")) { commandObject.cmd = Commons.DeserializeString(streamParser); return; }
            // The nested result is assigned to the field, replacing any ping object the command
            // already held. Values are not merged field by field.
            if (bufferKey.IsEqual("ping")) { commandObject.ping = Serialization.Deserialize<SendFPSStreamCommandPing>(streamParser); return; }
            // fps is read through the generic entry point and replaces the existing value in the
            // same way.
            if (bufferKey.IsEqual("fps")) { commandObject.fps = Serialization.Deserialize<SendFPSStreamCommandFPS>(streamParser); return; }
            if (bufferKey.IsEqual("seq")) { commandObject.seq = Commons.DeserializeInt(streamParser); return; }
            // Unmatched keys are logged and skipped.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferKey);
        }

        [System.ThreadStaticAttribute] private static Buffer _buffer;
        private readonly static System.Type _targetType = typeof(SendFPSStreamCommand);
    }
    /// <summary>
    /// Handles SendFriendInviteLuasrvCommand, with wire fields cmd, userId and seq.
    /// </summary>
    public class SendFriendInviteLuasrvCommandStreamSerializer : IStreamSerializer
    {
        public System.Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            SendFriendInviteLuasrvCommand commandObject = (SendFriendInviteLuasrvCommand) serializable;
            // The first call writes cmd. After "seq" the pass ends, so three fields take four
            // calls.
            if (_buffer.key.IsEmpty()) { _buffer.key.Set("cmd"); Commons.PutValue(streamComposer, commandObject.cmd); return SerializationState.SERIALIZED; }
            if (!_buffer.IdIsKey)      { throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); }
            Buffer.KeyString bufferKey = _buffer.key;
            // userId is written as the second field, and the branch after it waits for "userId"
            // before writing seq.
            if (bufferKey.IsEqual("cmd")) { _buffer.key.Set("userId"); Commons.PutValue(streamComposer, commandObject.userId); return SerializationState.SERIALIZED; }
            if (bufferKey.IsEqual("userId")) { _buffer.key.Set("seq"); Commons.PutValue(streamComposer, commandObject.seq); return SerializationState.SERIALIZED; }
            return SerializationState.DONE;
        }
        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType()) {
                throw new System.Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null) {
                throw new System.Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            Commons.UpdateContainer(streamParser, this, serializable, false);
        }
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey) { throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context)); }
            SendFriendInviteLuasrvCommand commandObject;
            // Built with the parameterless constructor when no context is supplied.
            if (context == null) { context = commandObject = new SendFriendInviteLuasrvCommand(); } else { commandObject = (SendFriendInviteLuasrvCommand) context; }
            Buffer.KeyString bufferKey = _buffer.key;
            if (bufferKey.IsEqual("cmd")) { commandObject.cmd = Commons.DeserializeString(streamParser); return; }
            // userId is read as an int, matching the value PutValue wrote.
            if (bufferKey.IsEqual("userId")) { commandObject.userId = Commons.DeserializeInt(streamParser); return; }
            if (bufferKey.IsEqual("seq")) { commandObject.seq = Commons.DeserializeInt(streamParser); return; }
            // Unmatched keys are logged and skipped, and the object is not changed.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferKey);
        }

        /// <summary>
        /// Per-thread buffer for this class, assigned by GetBuffer at the start of each pass.
        /// </summary>
        [System.ThreadStaticAttribute] private static Buffer _buffer;
        private readonly static System.Type _targetType = typeof(SendFriendInviteLuasrvCommand);
    }
}
