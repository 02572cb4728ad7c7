/*
 * Writes and reads a GetUserPubDataLuasrvCommand through the keyed fields cmd, userId and seq. On
 * output, Commons calls SerializationCallback repeatedly, and each call writes the next field. On
 * input, DesrializationCallback fills the field that the current key names. Both rely on the
 * thread's Buffer, which Serialize or Deserialize fetches through Commons.GetBuffer.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
	using PrideRen.StreamSerialization;


	public class GetUserPubDataLuasrvCommandStreamSerializer: IStreamSerializer
	{
		public GetUserPubDataLuasrvCommandStreamSerializer() { }
		
		public System.Type GetTargetType()
		{
			return _targetType;
		}
		
		public void Serialize(
			IStreamComposer streamComposer,
			object serializable)
		{
			// Only the exact runtime type gets through, so subclasses throw, and null is left for
			// SerializeObject to deal with.
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception(
					"Wrong type for Serialize: " + serializable.GetType());
			}
			
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}
		
		/// <summary>
		/// The buffer key records the last field written, and each call writes the next one.
		/// Example: key cmd becomes userId and writes cmd.userId, then key userId becomes seq and
		/// writes cmd.seq. With the key at seq, the call returns Error.
		/// </summary>
		public SerializationState SerializationCallback(
			IStreamComposer streamComposer,
			ref object serializable)
		{
			var cmd = (global::GetUserPubDataLuasrvCommand) serializable;
			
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
					_buffer.key.Set("userId");
					Commons.PutValue(streamComposer, cmd.userId);

				} else if (key.IsEqual("userId")) {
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
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception(
					"Wrong type for Update: " + serializable.GetType());
			}
			
			// Because null passes the type test above, this separate check is what refuses it.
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
			
			global::GetUserPubDataLuasrvCommand cmd;
			if (context == null) {
				// The first key seen for a null context creates the command with the argument 0.
				// It is stored back through ref so the following keys fill it.
				cmd = (global::GetUserPubDataLuasrvCommand)(context = new global::GetUserPubDataLuasrvCommand(0));
			} else {
				cmd = (global::GetUserPubDataLuasrvCommand) context;
			}
			var key = _buffer.key;
			
			if (key.IsEqual ("cmd")) {
				cmd.cmd = Commons.DeserializeString (streamParser);
			} else if (key.IsEqual ("userId")) {
				cmd.userId = Commons.DeserializeInt (streamParser);
			} else if (key.IsEqual ("seq")) {
				cmd.seq = Commons.DeserializeInt (streamParser);
			} else {
				// Keys other than cmd, userId and seq are logged, and the fields stay unchanged.
				Logs.AddFormat(
					"DesrializationCallback(<{0}>) Unhandled key='{1}'",
					_targetType,
					key);
			}
		}

        private static readonly Type _targetType = typeof(global::GetUserPubDataLuasrvCommand);

        /// <summary>
        /// ThreadStatic gives each thread its own key state, set by Serialize or Deserialize before
        /// the callbacks read it.
        /// </summary>
        [ThreadStatic]
        private static Buffer _buffer;
	}


}
