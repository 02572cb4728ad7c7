/*
 * Serializes a GetUserMiniDataLuasrvCommand as the keys cmd, userId and seq, and rebuilds it from
 * them. Serialize and Deserialize fetch the thread's Buffer with Commons.GetBuffer and then pass
 * this serializer to Commons. Commons calls SerializationCallback or DesrializationCallback, and
 * each one uses the buffer key to pick its field.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
	using PrideRen.StreamSerialization;


	public class GetUserMiniDataLuasrvCommandStreamSerializer: IStreamSerializer
	{
		public GetUserMiniDataLuasrvCommandStreamSerializer() { }
		
		public System.Type GetTargetType()
		{
			return _targetType;
		}
		
		public void Serialize(
			IStreamComposer streamComposer,
			object serializable)
		{
			// The runtime type has to match exactly, so a derived class throws; a null value is
			// not checked and continues into SerializeObject.
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception(
					"Wrong type for Serialize: " + serializable.GetType());
			}
			
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}
		
		/// <summary>
		/// Each call moves the key one field forward before writing: from empty to cmd, from cmd to
		/// userId, and from userId to seq. Once seq has been written, another call reaches the else
		/// branch and returns Error.
		/// </summary>
		public SerializationState SerializationCallback(
			IStreamComposer streamComposer,
			ref object serializable)
		{
			var cmd = (global::GetUserMiniDataLuasrvCommand) serializable;
			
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
			
			// The type test lets null through, so this test is what ensures Update always works on
			// an existing command.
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
			
			global::GetUserMiniDataLuasrvCommand cmd;
			if (context == null) {
				// A missing context is replaced by a new command, assigned through ref so the
				// later keys complete the same object.
				cmd = (global::GetUserMiniDataLuasrvCommand)(context = new global::GetUserMiniDataLuasrvCommand());
			} else {
				cmd = (global::GetUserMiniDataLuasrvCommand) context;
			}
			var key = _buffer.key;
			
			if (key.IsEqual ("cmd")) {
				cmd.cmd = Commons.DeserializeString (streamParser);
			} else if (key.IsEqual ("userId")) {
				cmd.userId = Commons.DeserializeInt (streamParser);
			} else if (key.IsEqual ("seq")) {
				cmd.seq = Commons.DeserializeInt (streamParser);
			} else {
				// An unknown key is logged and skipped without an exception.
				Logs.AddFormat(
					"DesrializationCallback(<{0}>) Unhandled key='{1}'",
					_targetType,
					key);
			}
		}

        private static readonly Type _targetType = typeof(global::GetUserMiniDataLuasrvCommand);

        /// <summary>
        /// The buffer is per thread and must be set by Serialize or Deserialize on that thread
        /// before either callback runs.
        /// </summary>
        [ThreadStatic]
        private static Buffer _buffer;
	}


}
