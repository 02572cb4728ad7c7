using System;
using PrideRen.StreamSerialization.Codegen;

namespace PrideRen.StreamSerialization.Codegen {

	/// <summary>
	/// Class <c>ReplaceItemLuasrvCommandStreamSerializer</c> (GameBackendCodegen ReplaceItemLuasrvCommand class generator)
	/// </summary>
	public class ReplaceItemLuasrvCommandStreamSerializer : IStreamSerializer {

		/// <summary>
		/// One buffer per thread, shared by every instance of this serializer on that thread.
		/// GetBuffer fills it through ref before any callback reads it.
		/// </summary>
		[ThreadStatic]
		private static Buffer _buffer;
		private static readonly Type _targetType = typeof(global::ReplaceItemLuasrvCommand);

		/// <summary>
		/// Init a new instance of ReplaceItemLuasrvCommandStreamSerializer.
		/// </summary>
		public ReplaceItemLuasrvCommandStreamSerializer() {
		}

		/// <summary>
		/// Method <c>GetTargetType</c> Get the type of the object(s) handled the
		///            ReplaceItemLuasrvCommandStreamSerializer instance.
		/// </summary>
		public Type GetTargetType() {
			return _targetType;
		}

		/// <summary>
		/// Method <c>Serialize</c> Create stream object(s) from the provided .NET object.
		/// </summary>
		/// <param name="streamComposer">(IStreamComposer) Composer instance used to create the
		///            stream object(s) to sent out)</param>
		/// <param name="serializable">(.NET object) The object(s) to serialize)</param>
		public void Serialize(IStreamComposer streamComposer, object serializable) {
			// The type must match exactly, so a subclass of the command is rejected. Null passes
			// this check and goes on to SerializeObject.
			if(serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}
			// This has to run before SerializeObject, because SerializeObject drives
			// SerializationCallback, which reads _buffer.
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		/// <summary>
		/// Method <c>SerializationCallback</c> .
		/// </summary>
		/// <param name="streamComposer">(IStreamComposer) Composer instance used to create the
		///            stream object(s) to sent out)</param>
		public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable) {
			global::ReplaceItemLuasrvCommand currentValue = (global::ReplaceItemLuasrvCommand) serializable;
			// The buffer key holds the name of the field written last. An empty key means nothing
			// has been written yet, so the first call always emits "cmd".
			if(_buffer.key.IsEmpty()) {
				_buffer.key.Set("cmd");
				Commons.PutValue(streamComposer, currentValue.cmd);
				return SerializationState.IsPending;
			}
			// From the second call on, the buffer must be addressed by key name; anything else
			// throws.
			if(!_buffer.IdIsKey) {
				throw new Exception(String.Format("Unhandled buffer index={0}", _buffer.index));
			}

			Buffer.KeyString key = _buffer.key;

			// Each branch sees the key just written, moves the key on and writes that field. This
			// gives the fixed order cmd, itemId, from, to, cnt, seq. A new field needs a branch
			// chained in here and a matching key in DesrializationCallback.
			if(key.IsEqual("cmd")) {
				_buffer.key.Set("itemId");
				Commons.PutValue(streamComposer, currentValue.itemId);
				return SerializationState.IsPending;
			}
			if(key.IsEqual("itemId")) {
				_buffer.key.Set("from");
				Commons.PutValue(streamComposer, currentValue.from);
				return SerializationState.IsPending;
			}
			if(key.IsEqual("from")) {
				_buffer.key.Set("to");
				Commons.PutValue(streamComposer, currentValue.to);
				return SerializationState.IsPending;
			}
			if(key.IsEqual("to")) {
				_buffer.key.Set("cnt");
				Commons.PutValue(streamComposer, currentValue.cnt);
				return SerializationState.IsPending;
			}
			if(key.IsEqual("cnt")) {
				_buffer.key.Set("seq");
				Commons.PutValue(streamComposer, currentValue.seq);
				return SerializationState.IsPending;
			}

			// This is reached after "seq" or after any key not listed above. A full pass gives six
			// IsPending returns, then IsFinished on the seventh call.
			return SerializationState.IsFinished;
		}

		/// <summary>
		/// Method <c>Deserialize</c> Create .NET object(s) from the provided StreamParser.
		/// </summary>
		/// <param name="streamParser">(IStreamParser) Parser used to browse serialized
		///            datas used while deserializing)</param>
		public object Deserialize(IStreamParser streamParser) {
			Commons.GetBuffer(streamParser, ref _buffer);
			return Commons.DeserializeContainer(streamParser, this, false);
		}

		/// <summary>
		/// Method <c>Update</c> Build the provided .NET object thanks to serialized datas browsing
		///            from the provided StreamSerializer.
		/// </summary>
		/// <param name="streamParser">(IStreamParser) Stream serializer instance used to
		///            browse serialized datas</param>
		/// <param name="serializable">(.NET Object) The object to update</param>
		public void Update(IStreamParser streamParser, ref object serializable) {
			if(serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Update: " + serializable.GetType());
			}
			// Update fills an existing object in place, so it needs a non-null instance of exactly
			// this type.
			if(serializable == null) {
				throw new Exception(String.Format("Update<{0}> serializable object is null", _targetType));
			}
			Commons.UpdateContainer(streamParser, this, serializable, false);
		}

		/// <summary>
		/// Method <c>DesrializationCallback</c> .
		/// </summary>
		public void DesrializationCallback(IStreamParser streamParser, ref object context) {
			if(!_buffer.IdIsKey) {
				throw new Exception(String.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context));
			}

			global::ReplaceItemLuasrvCommand currentValue;

			// The first key arrives with a null context. The new command is stored back through
			// ref so that later keys fill the same object.
			if(context == null) {
				context = 	currentValue = new global::ReplaceItemLuasrvCommand();
			} else {
				currentValue = (global::ReplaceItemLuasrvCommand)context;
			}

			// Keys are matched one at a time, so their order in the stream does not matter. A
			// repeated key overwrites the earlier value, and an absent key leaves the
			// constructor's value.
			Buffer.KeyString key = _buffer.key;
			if(key.IsEqual("cmd")) {
				currentValue.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if(key.IsEqual("itemId")) {
				currentValue.itemId = Commons.DeserializeString(streamParser);
				return;
			}
			if(key.IsEqual("from")) {
				currentValue.from = Commons.DeserializeString(streamParser);
				return;
			}
			if(key.IsEqual("to")) {
				currentValue.to = Commons.DeserializeString(streamParser);
				return;
			}
			if(key.IsEqual("cnt")) {
				// cnt and seq are read as ints and the other fields as strings. These types must
				// match what the write side puts.
				currentValue.cnt = Commons.DeserializeInt(streamParser);
				return;
			}
			if(key.IsEqual("seq")) {
				currentValue.seq = Commons.DeserializeInt(streamParser);
				return;
			}

			// An unknown key is only logged; no field changes and nothing is thrown.
			global::Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key );
		}
	}
}
