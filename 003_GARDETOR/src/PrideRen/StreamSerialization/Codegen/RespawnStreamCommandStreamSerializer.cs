using System;
using PrideRen.StreamSerialization.Codegen;

namespace PrideRen.StreamSerialization.Codegen {

	/// <summary>
	/// Class <c>RespawnStreamCommandStreamSerializer</c> (GameBackendCodegen RespawnStreamCommand class generator)
	/// </summary>
	public class RespawnStreamCommandStreamSerializer : IStreamSerializer {

		/// <summary>
		/// One buffer per thread, shared by every instance of this serializer on that thread.
		/// GetBuffer fills it through ref before the callbacks read it.
		/// </summary>
		[ThreadStatic]
		private static Buffer _buffer;
		private static readonly Type _targetType = typeof(global::RespawnStreamCommand);

		/// <summary>
		/// Init a new instance of RespawnStreamCommandStreamSerializer.
		/// </summary>
		public RespawnStreamCommandStreamSerializer() {
		}

		/// <summary>
		/// Method <c>GetTargetType</c> Get the type of the object(s) handled the
		///            RespawnStreamCommandStreamSerializer instance.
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
			// This is an exact type comparison, so subclasses throw. A null value passes through
			// to SerializeObject.
			if(serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}
			// This must come before SerializeObject, because SerializationCallback reads _buffer.
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		/// <summary>
		/// Method <c>SerializationCallback</c> .
		/// </summary>
		/// <param name="streamComposer">(IStreamComposer) Composer instance used to create the
		///            stream object(s) to sent out)</param>
		public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable) {
			global::RespawnStreamCommand currentValue = (global::RespawnStreamCommand) serializable;
			// An empty key means nothing has been written yet, so "cmd" always goes first.
			if(_buffer.key.IsEmpty()) {
				_buffer.key.Set("cmd");
				Commons.PutValue(streamComposer, currentValue.cmd);
				return SerializationState.IsPending;
			}
			// Once a field is written, the buffer must be keyed by name or this throws.
			if(!_buffer.IdIsKey) {
				throw new Exception(String.Format("Unhandled buffer index={0}", _buffer.index));
			}

			Buffer.KeyString key = _buffer.key;

			// The key names the field written last, which fixes the order cmd, seq. A new field
			// needs a branch chained after "cmd" and a matching read branch.
			if(key.IsEqual("cmd")) {
				_buffer.key.Set("seq");
				Commons.PutValue(streamComposer, currentValue.seq);
				return SerializationState.IsPending;
			}

			// This is reached after "seq" or an unlisted key. A full pass gives two IsPending
			// returns, then IsFinished on the third call.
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
			// Update fills an existing object in place and refuses null.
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

			global::RespawnStreamCommand currentValue;

			// The first key comes with a null context. The new command is written back through ref
			// so later keys fill it.
			if(context == null) {
				context = 	currentValue = new global::RespawnStreamCommand();
			} else {
				currentValue = (global::RespawnStreamCommand)context;
			}

			// Keys are matched independently, so their order is free. A duplicate overwrites, and
			// a missing key keeps the constructor's value.
			Buffer.KeyString key = _buffer.key;
			if(key.IsEqual("cmd")) {
				currentValue.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if(key.IsEqual("seq")) {
				// seq is read as an int and cmd as a string, matching the write side.
				currentValue.seq = Commons.DeserializeInt(streamParser);
				return;
			}

			// An unknown key is logged only; the command is left unchanged.
			global::Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key );
		}
	}
}
