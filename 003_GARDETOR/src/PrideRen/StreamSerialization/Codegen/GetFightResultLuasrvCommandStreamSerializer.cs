/*
 * Serializes a GetFightResultLuasrvCommand as cmd, fightId and seq, and rebuilds it from the same
 * keys. fightId is read back as a string, while seq is read as an int. Serialize and Deserialize
 * fetch the thread's Buffer and pass this serializer to Commons. Commons calls the callbacks,
 * which use the buffer's key to pick the field.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
	using PrideRen.StreamSerialization;


	public class GetFightResultLuasrvCommandStreamSerializer: IStreamSerializer
	{
		public GetFightResultLuasrvCommandStreamSerializer() { }
		
		public System.Type GetTargetType()
		{
			return _targetType;
		}
		
		public void Serialize(
			IStreamComposer streamComposer,
			object serializable)
		{
			// The comparison is on the exact runtime type, so a derived type is refused, but a
			// null argument passes on to SerializeObject.
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception(
					"Wrong type for Serialize: " + serializable.GetType());
			}
			
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}
		
		/// <summary>
		/// Each call sets the key to the next field before writing it, going from empty to cmd, cmd
		/// to fightId, and fightId to seq. After three values the key is seq, and a fourth call
		/// returns Error because no branch covers it.
		/// </summary>
		public SerializationState SerializationCallback(
			IStreamComposer streamComposer,
			ref object serializable)
		{
			var cmd = (global::GetFightResultLuasrvCommand) serializable;
			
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
					_buffer.key.Set("fightId");
					Commons.PutValue(streamComposer, cmd.fightId);

				} else if (key.IsEqual("fightId")) {
					_buffer.key.Set("seq");
					Commons.PutValue(streamComposer, cmd.seq);

				} else {
					return SerializationState.Error;
				}
			}
			
			return SerializationState.Success;
		}



		/// <summary>
		/// Commons.DeserializeContainer returns the object; that object is first created inside
		/// DesrializationCallback when context is null.
		/// </summary>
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
			// The callback can only handle a key-addressed entry, so any other buffer state throws
			// before a field is touched.
			if (!_buffer.IdIsKey) {
				throw new Exception(
					string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key",
						GetType(), context));
			}
			
			global::GetFightResultLuasrvCommand cmd;
			if (context == null) {
				cmd = (global::GetFightResultLuasrvCommand)(context = new global::GetFightResultLuasrvCommand());
			} else {
				cmd = (global::GetFightResultLuasrvCommand) context;
			}
			var key = _buffer.key;
			
			if (key.IsEqual ("cmd")) {
				cmd.cmd = Commons.DeserializeString (streamParser);
			} else if (key.IsEqual ("fightId")) {
				cmd.fightId = Commons.DeserializeString (streamParser);
			} else if (key.IsEqual ("seq")) {
				cmd.seq = Commons.DeserializeInt (streamParser);
			} else {
				// Keys that are not recognised go to the log, and the command's fields are left
				// unchanged.
				Logs.AddFormat(
					"DesrializationCallback(<{0}>) Unhandled key='{1}'",
					_targetType,
					key);
			}
		}

        private static readonly Type _targetType = typeof(global::GetFightResultLuasrvCommand);

        /// <summary>
        /// ThreadStatic keeps one buffer per thread; it is assigned by Serialize or Deserialize and
        /// then read by the callbacks.
        /// </summary>
        [ThreadStatic]
        private static Buffer _buffer;
	}


}
