using System;
using PrideRen.StreamSerialization.Codegen;

namespace PrideRen.StreamSerialization.Codegen {

	/// <summary>
	/// Class <c>SceneLoadedLuasrvCommandStreamSerializer</c> (GameBackendCodegen SceneLoadedLuasrvCommand class generator)
	/// </summary>
	public class SceneLoadedLuasrvCommandStreamSerializer : IStreamSerializer {

		/// <summary>
		/// One buffer per thread, shared by every instance of this serializer on that thread.
		/// GetBuffer fills it through ref before the callbacks read it.
		/// </summary>
		[ThreadStatic]
		private static Buffer _buffer;
		private static readonly Type _targetType = typeof(global::SceneLoadedLuasrvCommand);

		/// <summary>
		/// Init a new instance of SceneLoadedLuasrvCommandStreamSerializer.
		/// </summary>
		public SceneLoadedLuasrvCommandStreamSerializer() {
		}

		/// <summary>
		/// Method <c>GetTargetType</c> Get the type of the object(s) handled the
		///            SceneLoadedLuasrvCommandStreamSerializer instance.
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
			// This is an exact type comparison, so subclasses throw. Null passes on to
			// SerializeObject.
			if(serializable != null && _targetType != serializable.GetType()) {
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}
			// This must precede SerializeObject, whose callback reads _buffer.
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		/// <summary>
		/// Method <c>SerializationCallback</c> .
		/// </summary>
		/// <param name="streamComposer">(IStreamComposer) Composer instance used to create the
		///            stream object(s) to sent out)</param>
		public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable) {
			global::SceneLoadedLuasrvCommand currentValue = (global::SceneLoadedLuasrvCommand) serializable;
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

			// The key holds the field written last, giving the fixed order cmd, seq. A new field
			// needs a branch chained here and a matching read branch.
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
			// Update fills an existing object in place, so null is refused.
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

			global::SceneLoadedLuasrvCommand currentValue;

			// The first key comes with a null context. The new command is written back through ref
			// so later keys fill it.
			if(context == null) {
				context = 	currentValue = new global::SceneLoadedLuasrvCommand();
			} else {
				currentValue = (global::SceneLoadedLuasrvCommand)context;
			}

			// Keys are matched independently, so their order is free. A repeated key overwrites,
			// and an absent key keeps the constructor's value.
			Buffer.KeyString key = _buffer.key;
			if(key.IsEqual("cmd")) {
				currentValue.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if(key.IsEqual("seq")) {
				// seq is read as an int and cmd as a string, as the write side puts them.
				currentValue.seq = Commons.DeserializeInt(streamParser);
				return;
			}

			// An unknown key is only logged; the command stays unchanged.
			global::Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key );
		}
	}
}
