/*
 * Writes and reads a GetMMinfoLuasrvCommand, which has only two keyed fields, cmd and seq.
 * Serialize and Deserialize load the calling thread's Buffer through Commons.GetBuffer and then
 * let Commons drive the callbacks. Each callback consults the buffer key to choose its field.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
	using PrideRen.StreamSerialization;


	public class GetMMinfoLuasrvCommandStreamSerializer: IStreamSerializer
	{
		public GetMMinfoLuasrvCommandStreamSerializer() { }
		
		public System.Type GetTargetType()
		{
			return _targetType;
		}
		
		public void Serialize(
			IStreamComposer streamComposer,
			object serializable)
		{
			// Only the exact target type is accepted, but null is let through to SerializeObject.
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception(
					"Wrong type for Serialize: " + serializable.GetType());
			}
			
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}
		
		/// <summary>
		/// The first call, with an empty key, writes cmd. The second, with key cmd, moves the key
		/// to seq and writes seq. A third call finds seq, matches no branch, and returns Error.
		/// </summary>
		public SerializationState SerializationCallback(
			IStreamComposer streamComposer,
			ref object serializable)
		{
			var cmd = (global::GetMMinfoLuasrvCommand) serializable;
			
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
			
			// The type check above lets null pass, so this check is what makes Update refuse a
			// missing object.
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
			
			global::GetMMinfoLuasrvCommand cmd;
			if (context == null) {
				// With no object yet, a new one is made and stored in context so the call for the
				// second key updates it.
				cmd = (global::GetMMinfoLuasrvCommand)(context = new global::GetMMinfoLuasrvCommand());
			} else {
				cmd = (global::GetMMinfoLuasrvCommand) context;
			}
			var key = _buffer.key;
			
			if (key.IsEqual ("cmd")) {
				cmd.cmd = Commons.DeserializeString (streamParser);
			} else if (key.IsEqual ("seq")) {
				cmd.seq = Commons.DeserializeInt (streamParser);
			} else {
				// Keys other than cmd and seq are only logged.
				Logs.AddFormat(
					"DesrializationCallback(<{0}>) Unhandled key='{1}'",
					_targetType,
					key);
			}
		}

        private static readonly Type _targetType = typeof(global::GetMMinfoLuasrvCommand);

        /// <summary>
        /// Each thread has its own buffer, and the callbacks read the one that Serialize or
        /// Deserialize set on that thread.
        /// </summary>
        [ThreadStatic]
        private static Buffer _buffer;
	}


}
