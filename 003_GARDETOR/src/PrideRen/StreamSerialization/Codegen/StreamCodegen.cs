/*
 * Stream serializers for several command and record types, each turning one object into a keyed
 * stream and back one field at a time. Serialize and Deserialize first bind this thread's Buffer
 * through Commons.GetBuffer, then pass the serializer to Commons, which calls back into
 * SerializationCallback or DesrializationCallback. On the write side the key held in that buffer
 * is the cursor: an empty key starts at the first field, and each call moves the key to the next
 * field name and writes that field's value. On the read side the buffer key names the field the
 * parser has reached, and the callback stores the parsed value on an object it creates or reuses
 * through the ref context.
 */
namespace PrideRen.StreamSerialization.Codegen {
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using PrideRen.StreamSerialization;
	using PrideRen.StreamSerialization.Codegen;
	using Buffer = PrideRen.StreamSerialization.Buffer;

	/// <summary>
	/// Writes cmd, clanId, clientData and seq in that order. clientData is a nested TreeNode, so it
	/// goes through the generic Serialization entry points instead of a Commons primitive, and its
	/// own serializer handles its inner fields.
	/// </summary>
	public class ClansSendJoinRequestLuasrvCommandStreamSerializer : IStreamSerializer {
		/// <summary>
		/// ThreadStatic gives each thread its own buffer slot, so serializations running on
		/// different threads do not share a field cursor. Serialize and Deserialize refresh the
		/// slot through Commons.GetBuffer, and both callbacks read _buffer expecting that call to
		/// have happened on the same thread.
		/// </summary>
		[ThreadStatic]
		static Buffer _buffer;

		/// <summary>
		/// Returns the exact runtime type this serializer accepts. The checks in Serialize and
		/// Update compare against the same static value.
		/// </summary>
		public Type GetTargetType () {
			return _targetType;
		}

		public void Serialize (IStreamComposer streamComposer, object serializable) {
			// This is exact type equality, so a subclass instance is rejected even though the cast
			// in SerializationCallback would accept it. A null object skips the check and goes on
			// to Commons.SerializeObject unchanged.
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}
			// Runs before SerializeObject so that, by the time Commons calls back, _buffer is
			// bound to this composer and its key can serve as the field cursor.
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback (IStreamComposer streamComposer, ref object serializable) {
			var obj = (ClansSendJoinRequestLuasrvCommand)serializable;
			// An empty key means no field has been written yet for this object. This branch writes
			// the first field and leaves cmd as the cursor for the next call.
			if (_buffer.key.IsEmpty()) {
				_buffer.key.Set("cmd");
				Commons.PutValue(streamComposer, obj.cmd);
				return SerializationState.COMPLETED;
			}
			// After the first field the cursor must be a key. An indexed position is never
			// produced by this serializer, so it ends in the exception below instead of a FAIL
			// result.
			if (_buffer.IdIsKey) {
				var bufferId = _buffer.key;
				// Each branch matches the field written on the previous call and advances one
				// step. For example, with the key at cmd this call sets it to clanId and writes
				// obj.clanId.
				if (bufferId.IsEqual("cmd")) {
					_buffer.key.Set("clanId");
					Commons.PutValue(streamComposer, obj.clanId);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("clanId")) {
					_buffer.key.Set("clientData");
					// A null clientData still moves the cursor to clientData, so the following
					// call writes seq; only the nested value is left out for this call.
					if (obj.clientData == null) {
						return SerializationState.COMPLETED;
					}
					Serialization.Serialize<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode>(streamComposer, obj.clientData);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("clientData")) {
					_buffer.key.Set("seq");
					Commons.PutValue(streamComposer, obj.seq);
					return SerializationState.COMPLETED;
				}
				else {
					// Once seq has been written, no branch matches it, so the fifth call returns
					// FAIL. Any key outside this list gives the same result.
					return SerializationState.FAIL;
				}
			} else {
				// The message reports the buffer index because a non-key position has no field
				// name to report.
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}
		}

		/// <summary>
		/// Binds this thread's buffer to the parser before Commons.DeserializeContainer runs. The
		/// serializer is passed in so that each key read from the container can be routed to
		/// DesrializationCallback.
		/// </summary>
		public object Deserialize (IStreamParser streamParser) {
			Commons.GetBuffer(streamParser, ref _buffer);
			return Commons.DeserializeContainer(streamParser, this, false);
		}

		public void Update (IStreamParser streamParser, ref object serializable) {
			// A null target is rejected here, unlike in Serialize, because Update fills an
			// existing object. The type check comes first, but it lets null through, so null is
			// caught by the next branch.
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Update: " + serializable.GetType());
			} else if (serializable == null) {
					throw new Exception($"Update<{_targetType}> serializable object is null");
				}
				// Passes the existing object to Commons.UpdateContainer. Fields found in the
				// stream overwrite those on the object, and fields that are absent keep their
				// current values.
				Commons.UpdateContainer(streamParser, this, serializable, false);
		}

		public void DesrializationCallback (IStreamParser streamParser, ref object context) {
			// Only keyed buffer positions are understood. The check runs before any object is
			// created, so a failure leaves context as it was.
			if (!_buffer.IdIsKey) {
				throw new Exception($"<{this.GetType().ToString()}>DesrializationCallback(context={context}) buffer.Id isn't key");
			}
			ClansSendJoinRequestLuasrvCommand obj;
			// The first callback for a container gets a null context and creates the instance.
			// Writing it back through the ref lets later callbacks for the same container fill in
			// that same object.
			if (context == null) {
				context = obj = new ClansSendJoinRequestLuasrvCommand();
			} else {
				obj = ((ClansSendJoinRequestLuasrvCommand)context);
			}
			// Keys are matched one by one, so fields may arrive in any order, unlike the fixed
			// order used when writing. If a key repeats, the later value overwrites the earlier
			// one.
			var bufferId = _buffer.key;
			if (bufferId.IsEqual("cmd")) {
				obj.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("clanId")) {
				obj.clanId = Commons.DeserializeInt(streamParser);
				return;
			}
			if (bufferId.IsEqual("clientData")) {
				// The nested TreeNode is parsed by its own registered serializer. The result
				// replaces any clientData already on the object.
				obj.clientData = Serialization.Deserialize<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode>(streamParser);
				return;
			}
			if (bufferId.IsEqual("seq")) {
				obj.seq = Commons.DeserializeInt(streamParser);
				return;
			}
			// An unknown key is logged with the target type and the method returns without reading
			// a value here. The object keeps whatever fields it already had.
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferId);
		}

		/// <summary>
		/// global:: names the command type declared outside any namespace. Every type check in this
		/// class compares against this value.
		/// </summary>
		private static readonly Type _targetType = typeof(global::ClansSendJoinRequestLuasrvCommand);
	}
}
namespace PrideRen.StreamSerialization.Codegen {
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using PrideRen.StreamSerialization;
	using PrideRen.StreamSerialization.Codegen;
	using Buffer = PrideRen.StreamSerialization.Buffer;

	/// <summary>
	/// Writes three fields in order: cmd, itemId and seq. itemId is written with PutValue and read
	/// back as a string.
	/// </summary>
	public class ClearPerksLuasrvCommandStreamSerializer : IStreamSerializer {
		[ThreadStatic]
		static Buffer _buffer;

		public Type GetTargetType () {
			return _targetType;
		}

		public void Serialize (IStreamComposer streamComposer, object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback (IStreamComposer streamComposer, ref object serializable) {
			var obj = (ClearPerksLuasrvCommand)serializable;
			// Starting from an empty key, the write order is cmd, then itemId, then seq. Each
			// branch below writes the field named by the new key it sets.
			if (_buffer.key.IsEmpty()) {
				_buffer.key.Set("cmd");
				Commons.PutValue(streamComposer, obj.cmd);
				return SerializationState.COMPLETED;
			}
			if (_buffer.IdIsKey) {
				var bufferId = _buffer.key;
				if (bufferId.IsEqual("cmd")) {
					_buffer.key.Set("itemId");
					Commons.PutValue(streamComposer, obj.itemId);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("itemId")) {
					_buffer.key.Set("seq");
					Commons.PutValue(streamComposer, obj.seq);
					return SerializationState.COMPLETED;
				}
				else {
					// The key is seq after the third call, so the fourth call falls through to
					// here and returns FAIL. Any key outside this list does the same.
					return SerializationState.FAIL;
				}
			} else {
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}
		}

		public object Deserialize (IStreamParser streamParser) {
			Commons.GetBuffer(streamParser, ref _buffer);
			return Commons.DeserializeContainer(streamParser, this, false);
		}

		public void Update (IStreamParser streamParser, ref object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Update: " + serializable.GetType());
			} else if (serializable == null) {
					throw new Exception($"Update<{_targetType}> serializable object is null");
				}
				Commons.UpdateContainer(streamParser, this, serializable, false);
		}

		public void DesrializationCallback (IStreamParser streamParser, ref object context) {
			if (!_buffer.IdIsKey) {
				throw new Exception($"<{this.GetType().ToString()}>DesrializationCallback(context={context}) buffer.Id isn't key");
			}
			ClearPerksLuasrvCommand obj;
			if (context == null) {
				// This type is built through a one-argument constructor given null, unlike the
				// parameterless constructors the other serializers here use.
				context = obj = new ClearPerksLuasrvCommand(null);
			} else {
				obj = ((ClearPerksLuasrvCommand)context);
			}
			var bufferId = _buffer.key;
			if (bufferId.IsEqual("cmd")) {
				obj.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("itemId")) {
				obj.itemId = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("seq")) {
				obj.seq = Commons.DeserializeInt(streamParser);
				return;
			}
			// Unknown keys such as a misspelled field are logged and skipped, so a partly filled
			// object can still come back from Deserialize.
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferId);
		}

		private static readonly Type _targetType = typeof(global::ClearPerksLuasrvCommand);
	}
}
namespace PrideRen.StreamSerialization.Codegen {
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using PrideRen.StreamSerialization;
	using PrideRen.StreamSerialization.Codegen;
	using Buffer = PrideRen.StreamSerialization.Buffer;

	/// <summary>
	/// Writes five fields in order: cmd, event_type, data, context and seq. data is a
	/// string-to-string dictionary and context is read back as a bool.
	/// </summary>
	public class DataStreamLuasrvCommandStreamSerializer : IStreamSerializer {
		[ThreadStatic]
		static Buffer _buffer;

		public Type GetTargetType () {
			return _targetType;
		}

		public void Serialize (IStreamComposer streamComposer, object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback (IStreamComposer streamComposer, ref object serializable) {
			var obj = (DataStreamLuasrvCommand)serializable;
			if (_buffer.key.IsEmpty()) {
				_buffer.key.Set("cmd");
				Commons.PutValue(streamComposer, obj.cmd);
				return SerializationState.COMPLETED;
			}
			if (_buffer.IdIsKey) {
				var bufferId = _buffer.key;
				if (bufferId.IsEqual("cmd")) {
					// event_type keeps its underscore both as the written key and in the matching
					// read branch, so the two sides must keep the same spelling.
					_buffer.key.Set("event_type");
					Commons.PutValue(streamComposer, obj.event_type);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("event_type")) {
					_buffer.key.Set("data");
					// The lambda writes each dictionary value as a plain string. How the keys and
					// a null dictionary are encoded is left to Commons.PutDictionary.
					Commons.PutDictionary<string, string>(streamComposer, obj.data, (IStreamComposer sc, string o) => Commons.PutValue(sc, o));
					return SerializationState.COMPLETED;
				}
				// The key is data only after the dictionary has been written, so this branch goes
				// on to the bool context field.
				if (bufferId.IsEqual("data")) {
					_buffer.key.Set("context");
					Commons.PutValue(streamComposer, obj.context);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("context")) {
					_buffer.key.Set("seq");
					Commons.PutValue(streamComposer, obj.seq);
					return SerializationState.COMPLETED;
				}
				else {
					return SerializationState.FAIL;
				}
			} else {
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}
		}

		public object Deserialize (IStreamParser streamParser) {
			Commons.GetBuffer(streamParser, ref _buffer);
			return Commons.DeserializeContainer(streamParser, this, false);
		}

		public void Update (IStreamParser streamParser, ref object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Update: " + serializable.GetType());
			} else if (serializable == null) {
					throw new Exception($"Update<{_targetType}> serializable object is null");
				}
				Commons.UpdateContainer(streamParser, this, serializable, false);
		}

		public void DesrializationCallback (IStreamParser streamParser, ref object context) {
			if (!_buffer.IdIsKey) {
				throw new Exception($"<{this.GetType().ToString()}>DesrializationCallback(context={context}) buffer.Id isn't key");
			}
			DataStreamLuasrvCommand obj;
			if (context == null) {
				context = obj = new DataStreamLuasrvCommand();
			} else {
				obj = ((DataStreamLuasrvCommand)context);
			}
			var bufferId = _buffer.key;
			if (bufferId.IsEqual("cmd")) {
				obj.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("event_type")) {
				obj.event_type = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("data")) {
				// The first type argument makes GetDictionary build a Dictionary<string, string>,
				// and the lambda parses each value as a string, matching the writer in
				// SerializationCallback.
				obj.data = Commons.GetDictionary<Dictionary<string, string>, string, string>(streamParser, (IStreamParser sc) => Commons.DeserializeString(sc));
				return;
			}
			if (bufferId.IsEqual("context")) {
				// context is parsed as a bool for this key, matching the PutValue call on the
				// write side.
				obj.context = Commons.DeserializeBool(streamParser);
				return;
			}
			if (bufferId.IsEqual("seq")) {
				obj.seq = Commons.DeserializeInt(streamParser);
				return;
			}
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferId);
		}

		private static readonly Type _targetType = typeof(global::DataStreamLuasrvCommand);
	}
}
namespace PrideRen.StreamSerialization.Codegen {
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using PrideRen.StreamSerialization;
	using PrideRen.StreamSerialization.Codegen;
	using Buffer = PrideRen.StreamSerialization.Buffer;

	/// <summary>
	/// Writes cmd, friendId and seq. friendId and seq are read back as ints.
	/// </summary>
	public class DeleteFriendLuasrvCommandStreamSerializer : IStreamSerializer {
		[ThreadStatic]
		static Buffer _buffer;

		public Type GetTargetType () {
			return _targetType;
		}

		public void Serialize (IStreamComposer streamComposer, object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback (IStreamComposer streamComposer, ref object serializable) {
			var obj = (DeleteFriendLuasrvCommand)serializable;
			if (_buffer.key.IsEmpty()) {
				_buffer.key.Set("cmd");
				Commons.PutValue(streamComposer, obj.cmd);
				return SerializationState.COMPLETED;
			}
			if (_buffer.IdIsKey) {
				var bufferId = _buffer.key;
				// Trace: an empty key writes cmd; a key of cmd writes friendId; a key of friendId
				// writes seq; the fourth call, with key seq, ends in FAIL.
				if (bufferId.IsEqual("cmd")) {
					_buffer.key.Set("friendId");
					Commons.PutValue(streamComposer, obj.friendId);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("friendId")) {
					_buffer.key.Set("seq");
					Commons.PutValue(streamComposer, obj.seq);
					return SerializationState.COMPLETED;
				}
				else {
					return SerializationState.FAIL;
				}
			} else {
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}
		}

		public object Deserialize (IStreamParser streamParser) {
			Commons.GetBuffer(streamParser, ref _buffer);
			return Commons.DeserializeContainer(streamParser, this, false);
		}

		public void Update (IStreamParser streamParser, ref object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Update: " + serializable.GetType());
			} else if (serializable == null) {
					throw new Exception($"Update<{_targetType}> serializable object is null");
				}
				Commons.UpdateContainer(streamParser, this, serializable, false);
		}

		public void DesrializationCallback (IStreamParser streamParser, ref object context) {
			if (!_buffer.IdIsKey) {
				throw new Exception($"<{this.GetType().ToString()}>DesrializationCallback(context={context}) buffer.Id isn't key");
			}
			DeleteFriendLuasrvCommand obj;
			if (context == null) {
				// A new object starts with default field values, and only keys present in the
				// stream replace them.
				context = obj = new DeleteFriendLuasrvCommand();
			} else {
				obj = ((DeleteFriendLuasrvCommand)context);
			}
			var bufferId = _buffer.key;
			if (bufferId.IsEqual("cmd")) {
				obj.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("friendId")) {
				// friendId is read with DeserializeInt, so the value written for it must be an
				// integer.
				obj.friendId = Commons.DeserializeInt(streamParser);
				return;
			}
			if (bufferId.IsEqual("seq")) {
				obj.seq = Commons.DeserializeInt(streamParser);
				return;
			}
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferId);
		}

		private static readonly Type _targetType = typeof(global::DeleteFriendLuasrvCommand);
	}
}
namespace PrideRen.StreamSerialization.Codegen {
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using PrideRen.StreamSerialization;
	using PrideRen.StreamSerialization.Codegen;
	using Buffer = PrideRen.StreamSerialization.Buffer;

	/// <summary>
	/// Serializes the StreamTransport EnterStreamCommand, whose field order is cmd, platform, env,
	/// cid, ccid, key, lang, seq. It differs from the StreamLuasrv serializer that follows only by
	/// the ccid field.
	/// </summary>
	public class EnterStreamCommandStreamSerializer : IStreamSerializer {
		[ThreadStatic]
		static Buffer _buffer;

		public Type GetTargetType () {
			return _targetType;
		}

		public void Serialize (IStreamComposer streamComposer, object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback (IStreamComposer streamComposer, ref object serializable) {
			// The type is fully qualified because another EnterStreamCommand with the same short
			// name is handled by the next serializer.
			var obj = (PrideRen.NetModule.StreamTransport.EnterStreamCommand)serializable;
			if (_buffer.key.IsEmpty()) {
				_buffer.key.Set("cmd");
				Commons.PutValue(streamComposer, obj.cmd);
				return SerializationState.COMPLETED;
			}
			if (_buffer.IdIsKey) {
				var bufferId = _buffer.key;
				if (bufferId.IsEqual("cmd")) {
					_buffer.key.Set("platform");
					Commons.PutValue(streamComposer, obj.platform);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("platform")) {
					_buffer.key.Set("env");
					Commons.PutValue(streamComposer, obj.env);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("env")) {
					_buffer.key.Set("cid");
					Commons.PutValue(streamComposer, obj.cid);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("cid")) {
					_buffer.key.Set("ccid");
					Commons.PutValue(streamComposer, obj.ccid);
					return SerializationState.COMPLETED;
				}
				// ccid sits between cid and key. Moving or removing this branch changes the order
				// in which the remaining fields are written.
				if (bufferId.IsEqual("ccid")) {
					_buffer.key.Set("key");
					Commons.PutValue(streamComposer, obj.key);
					return SerializationState.COMPLETED;
				}
				// Here bufferId is compared with the field name key, not with the buffer's own key
				// member. The branch advances to lang.
				if (bufferId.IsEqual("key")) {
					_buffer.key.Set("lang");
					Commons.PutValue(streamComposer, obj.lang);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("lang")) {
					_buffer.key.Set("seq");
					Commons.PutValue(streamComposer, obj.seq);
					return SerializationState.COMPLETED;
				}
				else {
					return SerializationState.FAIL;
				}
			} else {
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}
		}

		public object Deserialize (IStreamParser streamParser) {
			Commons.GetBuffer(streamParser, ref _buffer);
			return Commons.DeserializeContainer(streamParser, this, false);
		}

		public void Update (IStreamParser streamParser, ref object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Update: " + serializable.GetType());
			} else if (serializable == null) {
					throw new Exception($"Update<{_targetType}> serializable object is null");
				}
				Commons.UpdateContainer(streamParser, this, serializable, false);
		}

		public void DesrializationCallback (IStreamParser streamParser, ref object context) {
			if (!_buffer.IdIsKey) {
				throw new Exception($"<{this.GetType().ToString()}>DesrializationCallback(context={context}) buffer.Id isn't key");
			}
			PrideRen.NetModule.StreamTransport.EnterStreamCommand obj;
			if (context == null) {
				// The StreamTransport type is created explicitly, so a stream parsed here never
				// produces the StreamLuasrv variant even though both types share a short name.
				context = obj = new PrideRen.NetModule.StreamTransport.EnterStreamCommand();
			} else {
				obj = ((PrideRen.NetModule.StreamTransport.EnterStreamCommand)context);
			}
			var bufferId = _buffer.key;
			if (bufferId.IsEqual("cmd")) {
				obj.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("platform")) {
				obj.platform = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("env")) {
				obj.env = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("cid")) {
				obj.cid = Commons.DeserializeString(streamParser);
				return;
			}
			// ccid is read only by this serializer; the StreamLuasrv serializer below would log
			// the same key as unhandled.
			if (bufferId.IsEqual("ccid")) {
				obj.ccid = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("key")) {
				obj.key = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("lang")) {
				obj.lang = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("seq")) {
				obj.seq = Commons.DeserializeInt(streamParser);
				return;
			}
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferId);
		}

		/// <summary>
		/// No global:: prefix is used because this target lives in a namespace. Both
		/// EnterStreamCommand serializers stay distinct because each compares against its own fully
		/// qualified type.
		/// </summary>
		private static readonly Type _targetType = typeof(PrideRen.NetModule.StreamTransport.EnterStreamCommand);
	}
}
namespace PrideRen.StreamSerialization.Codegen {
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using PrideRen.StreamSerialization;
	using PrideRen.StreamSerialization.Codegen;
	using Buffer = PrideRen.StreamSerialization.Buffer;

	/// <summary>
	/// Serializes the StreamLuasrv EnterStreamCommand with the field order cmd, platform, env, cid,
	/// key, lang, seq. There is no ccid, so seven values are written.
	/// </summary>
	public class EnterStreamCommandStreamSerializer1 : IStreamSerializer {
		[ThreadStatic]
		static Buffer _buffer;

		public Type GetTargetType () {
			return _targetType;
		}

		public void Serialize (IStreamComposer streamComposer, object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback (IStreamComposer streamComposer, ref object serializable) {
			// This cast expects the StreamLuasrv type. The exact-type check in Serialize keeps the
			// StreamTransport instance of the same short name out of here.
			var obj = (PrideRen.NetModule.StreamLuasrv.EnterStreamCommand)serializable;
			if (_buffer.key.IsEmpty()) {
				_buffer.key.Set("cmd");
				Commons.PutValue(streamComposer, obj.cmd);
				return SerializationState.COMPLETED;
			}
			if (_buffer.IdIsKey) {
				var bufferId = _buffer.key;
				if (bufferId.IsEqual("cmd")) {
					_buffer.key.Set("platform");
					Commons.PutValue(streamComposer, obj.platform);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("platform")) {
					_buffer.key.Set("env");
					Commons.PutValue(streamComposer, obj.env);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("env")) {
					_buffer.key.Set("cid");
					Commons.PutValue(streamComposer, obj.cid);
					return SerializationState.COMPLETED;
				}
				// After cid the cursor moves straight to key, which is the point where this
				// variant's order departs from the StreamTransport one.
				if (bufferId.IsEqual("cid")) {
					_buffer.key.Set("key");
					Commons.PutValue(streamComposer, obj.key);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("key")) {
					_buffer.key.Set("lang");
					Commons.PutValue(streamComposer, obj.lang);
					return SerializationState.COMPLETED;
				}
				if (bufferId.IsEqual("lang")) {
					_buffer.key.Set("seq");
					Commons.PutValue(streamComposer, obj.seq);
					return SerializationState.COMPLETED;
				}
				else {
					// The seventh call writes seq, so the eighth call lands here and returns FAIL.
					return SerializationState.FAIL;
				}
			} else {
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}
		}

		public object Deserialize (IStreamParser streamParser) {
			Commons.GetBuffer(streamParser, ref _buffer);
			return Commons.DeserializeContainer(streamParser, this, false);
		}

		public void Update (IStreamParser streamParser, ref object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Update: " + serializable.GetType());
			} else if (serializable == null) {
					throw new Exception($"Update<{_targetType}> serializable object is null");
				}
				Commons.UpdateContainer(streamParser, this, serializable, false);
		}

		public void DesrializationCallback (IStreamParser streamParser, ref object context) {
			if (!_buffer.IdIsKey) {
				throw new Exception($"<{this.GetType().ToString()}>DesrializationCallback(context={context}) buffer.Id isn't key");
			}
			PrideRen.NetModule.StreamLuasrv.EnterStreamCommand obj;
			if (context == null) {
				context = obj = new PrideRen.NetModule.StreamLuasrv.EnterStreamCommand();
			} else {
				obj = ((PrideRen.NetModule.StreamLuasrv.EnterStreamCommand)context);
			}
			var bufferId = _buffer.key;
			if (bufferId.IsEqual("cmd")) {
				obj.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("platform")) {
				obj.platform = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("env")) {
				obj.env = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("cid")) {
				obj.cid = Commons.DeserializeString(streamParser);
				return;
			}
			// A ccid key from the other variant would not match any branch here and would reach
			// the log call at the end.
			if (bufferId.IsEqual("key")) {
				obj.key = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("lang")) {
				obj.lang = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("seq")) {
				obj.seq = Commons.DeserializeInt(streamParser);
				return;
			}
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferId);
		}

		private static readonly Type _targetType = typeof(PrideRen.NetModule.StreamLuasrv.EnterStreamCommand);
	}
}
namespace PrideRen.StreamSerialization.Codegen {
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using PrideRen.StreamSerialization;
	using PrideRen.StreamSerialization.Codegen;
	using Buffer = PrideRen.StreamSerialization.Buffer;

	/// <summary>
	/// Writes only two fields, cmd and then seq, so the third call returns FAIL.
	/// </summary>
	public class FightCreatedLuasrvCommandStreamSerializer : IStreamSerializer {
		[ThreadStatic]
		static Buffer _buffer;

		public Type GetTargetType () {
			return _targetType;
		}

		public void Serialize (IStreamComposer streamComposer, object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback (IStreamComposer streamComposer, ref object serializable) {
			var obj = (FightCreatedLuasrvCommand)serializable;
			if (_buffer.key.IsEmpty()) {
				_buffer.key.Set("cmd");
				Commons.PutValue(streamComposer, obj.cmd);
				return SerializationState.COMPLETED;
			}
			if (_buffer.IdIsKey) {
				var bufferId = _buffer.key;
				// The only step after cmd is seq, so this one branch covers every write after the
				// first.
				if (bufferId.IsEqual("cmd")) {
					_buffer.key.Set("seq");
					Commons.PutValue(streamComposer, obj.seq);
					return SerializationState.COMPLETED;
				}
				else {
					return SerializationState.FAIL;
				}
			} else {
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}
		}

		public object Deserialize (IStreamParser streamParser) {
			Commons.GetBuffer(streamParser, ref _buffer);
			return Commons.DeserializeContainer(streamParser, this, false);
		}

		public void Update (IStreamParser streamParser, ref object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Update: " + serializable.GetType());
			} else if (serializable == null) {
					throw new Exception($"Update<{_targetType}> serializable object is null");
				}
				Commons.UpdateContainer(streamParser, this, serializable, false);
		}

		public void DesrializationCallback (IStreamParser streamParser, ref object context) {
			if (!_buffer.IdIsKey) {
				throw new Exception($"<{this.GetType().ToString()}>DesrializationCallback(context={context}) buffer.Id isn't key");
			}
			FightCreatedLuasrvCommand obj;
			if (context == null) {
				context = obj = new FightCreatedLuasrvCommand();
			} else {
				obj = ((FightCreatedLuasrvCommand)context);
			}
			var bufferId = _buffer.key;
			// Only cmd and seq are recognised on read, and any other key is logged and ignored.
			if (bufferId.IsEqual("cmd")) {
				obj.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if (bufferId.IsEqual("seq")) {
				obj.seq = Commons.DeserializeInt(streamParser);
				return;
			}
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferId);
		}

		private static readonly Type _targetType = typeof(global::FightCreatedLuasrvCommand);
	}
}
namespace PrideRen.StreamSerialization.Codegen {
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using PrideRen.StreamSerialization;
	using PrideRen.StreamSerialization.Codegen;
	using Buffer = PrideRen.StreamSerialization.Buffer;

	/// <summary>
	/// Unlike the command serializers here, this one has no cmd field. The sequence is userId then
	/// teamId, and both are read back as ints.
	/// </summary>
	public class FightMemberStreamSerializer : IStreamSerializer {
		[ThreadStatic]
		static Buffer _buffer;

		public Type GetTargetType () {
			return _targetType;
		}

		public void Serialize (IStreamComposer streamComposer, object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback (IStreamComposer streamComposer, ref object serializable) {
			var obj = (FightMember)serializable;
			// An empty key starts the sequence at userId, not cmd, so this is the first field
			// written for a member.
			if (_buffer.key.IsEmpty()) {
				_buffer.key.Set("userId");
				Commons.PutValue(streamComposer, obj.userId);
				return SerializationState.COMPLETED;
			}
			if (_buffer.IdIsKey) {
				var bufferId = _buffer.key;
				if (bufferId.IsEqual("userId")) {
					_buffer.key.Set("teamId");
					Commons.PutValue(streamComposer, obj.teamId);
					return SerializationState.COMPLETED;
				}
				else {
					// After teamId is written, the third call returns FAIL. An unexpected key also
					// returns FAIL here rather than throwing.
					return SerializationState.FAIL;
				}
			} else {
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}
		}

		public object Deserialize (IStreamParser streamParser) {
			Commons.GetBuffer(streamParser, ref _buffer);
			return Commons.DeserializeContainer(streamParser, this, false);
		}

		public void Update (IStreamParser streamParser, ref object serializable) {
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Update: " + serializable.GetType());
			} else if (serializable == null) {
					throw new Exception($"Update<{_targetType}> serializable object is null");
				}
				Commons.UpdateContainer(streamParser, this, serializable, false);
		}

		public void DesrializationCallback (IStreamParser streamParser, ref object context) {
			if (!_buffer.IdIsKey) {
				throw new Exception($"<{this.GetType().ToString()}>DesrializationCallback(context={context}) buffer.Id isn't key");
			}
			FightMember obj;
			if (context == null) {
				// Each member container parsed with a null context gets its own new FightMember,
				// so separate members never share an instance.
				context = obj = new FightMember();
			} else {
				obj = ((FightMember)context);
			}
			var bufferId = _buffer.key;
			if (bufferId.IsEqual("userId")) {
				obj.userId = Commons.DeserializeInt(streamParser);
				return;
			}
			if (bufferId.IsEqual("teamId")) {
				obj.teamId = Commons.DeserializeInt(streamParser);
				return;
			}
			// Keys other than userId and teamId are logged with the FightMember type and otherwise
			// ignored.
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, bufferId);
		}

		/// <summary>
		/// The exact type checks in Serialize and Update mean only FightMember itself, and no
		/// subclass, passes through this serializer.
		/// </summary>
		private static readonly Type _targetType = typeof(global::FightMember);
	}
}
