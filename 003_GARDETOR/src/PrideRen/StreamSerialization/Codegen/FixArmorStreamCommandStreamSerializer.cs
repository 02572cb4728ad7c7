/*
 * Converts a FixArmorStreamCommand to and from a keyed stream whose fields are cmd, value and seq,
 * in that order. Commons drives the work. Serialize and Deserialize prepare the per-thread buffer
 * and hand over this instance, and Commons then calls the matching callback once per field. Update
 * refills an existing object instead of creating one.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
	using PrideRen.StreamSerialization;


	public class FixArmorStreamCommandStreamSerializer: IStreamSerializer
	{
		public FixArmorStreamCommandStreamSerializer() { }
		
		public System.Type GetTargetType()
		{
			return _targetType;
		}
		
		public void Serialize(
			IStreamComposer streamComposer,
			object serializable)
		{
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception(
					"Wrong type for Serialize: " + serializable.GetType());
			}
			
			// This must run before SerializeObject, because the callback reads _buffer.key, which
			// this call provides.
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}
		
		/// <summary>
		/// The key acts as a cursor over the fields, moving from empty to cmd to value to seq, and
		/// each step writes the field it names. Example: with the key at value, this call sets it
		/// to seq and writes cmd.seq. One more call would fall to the else branch and return Error.
		/// </summary>
		public SerializationState SerializationCallback(
			IStreamComposer streamComposer,
			ref object serializable)
		{
			var cmd = (global::FixArmorStreamCommand) serializable;
			
			if (_buffer.key.IsEmpty()) {
				_buffer.key.Set("cmd");
				Commons.PutValue(streamComposer, cmd.cmd);
			} else {
				if (!_buffer.IdIsKey) {
					throw new Exception(
						string.Format(
							"Unhandled buffer index={0}",
							_buffer.index));
				}
				var key = _buffer.key;

				if (key.IsEqual("cmd")) {
					_buffer.key.Set("value");
					Commons.PutValue(streamComposer, cmd.value);

				} else if (key.IsEqual("value")) {
					_buffer.key.Set("seq");
					Commons.PutValue(streamComposer, cmd.seq);

				} else {
					return SerializationState.Error;
				}
			}
			
			return SerializationState.Success;
		}



		public object Deserialize(IStreamParser streamParser)
		{
			Commons.GetBuffer(streamParser, ref _buffer);
			return Commons.DeserializeContainer(
				streamParser,
				this,
				false);
		}
		
		public void Update(IStreamParser streamParser, ref object serializable)
		{
			// The type test comes first and lets null through, so the separate null test below is
			// what rejects it. Unlike Serialize, Update never accepts null.
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception(
					"Wrong type for Update: " + serializable.GetType());
			}
			
			if (serializable == null) {
				throw new Exception(
					string.Format("Update<{0}> serializable object is null",
					              _targetType));
			}
			
			Commons.UpdateContainer(
				streamParser,
				this,
				serializable,
				false);
		}

		public void DesrializationCallback(
			IStreamParser streamParser,
			ref object context)
		{
			if (!_buffer.IdIsKey) {
				throw new Exception(
					string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key",
						GetType(), context));
			}
			
			global::FixArmorStreamCommand cmd;
			if (context == null) {
				// When no object exists yet, one is created with the parameterless constructor and
				// handed back through context for the following keys.
				cmd = (global::FixArmorStreamCommand)(context = new global::FixArmorStreamCommand());
			} else {
				cmd = (global::FixArmorStreamCommand) context;
			}
			var key = _buffer.key;
			
			if (key.IsEqual ("cmd")) {
				cmd.cmd = Commons.DeserializeString (streamParser);
			} else if (key.IsEqual ("value")) {
				cmd.value = Commons.DeserializeInt (streamParser);
			} else if (key.IsEqual ("seq")) {
				cmd.seq = Commons.DeserializeInt (streamParser);
			} else {
				// A key outside cmd, value and seq is logged and otherwise ignored.
				Logs.AddFormat(
					"DesrializationCallback(<{0}>) Unhandled key='{1}'",
					_targetType,
					key);
			}
		}

        private static readonly Type _targetType = typeof(global::FixArmorStreamCommand);

        /// <summary>
        /// Each thread holds its own buffer, so key state is not shared between threads.
        /// </summary>
        [ThreadStatic]
        private static Buffer _buffer;
	}


}
