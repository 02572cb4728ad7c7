/*
 * Writes and reads a FinishTaskLuasrvCommand as the keyed fields cmd, taskId and seq. Serialize
 * and Deserialize first fetch a per-thread Buffer through Commons.GetBuffer. They then pass this
 * serializer to Commons, which calls back SerializationCallback or DesrializationCallback. The key
 * held in that buffer tells each callback which field it is on.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
	using PrideRen.StreamSerialization;


	public class FinishTaskLuasrvCommandStreamSerializer: IStreamSerializer
	{
		public FinishTaskLuasrvCommandStreamSerializer() { }
		
		public System.Type GetTargetType()
		{
			return _targetType;
		}
		
		public void Serialize(
			IStreamComposer streamComposer,
			object serializable)
		{
			// Only the exact runtime type passes, so an instance of a subclass throws. A null
			// reference is not rejected here and goes on to Commons.SerializeObject.
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception(
					"Wrong type for Serialize: " + serializable.GetType());
			}
			
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}
		
		/// <summary>
		/// Each call writes one value and first sets the buffer key to that field's name. An empty
		/// key writes cmd, cmd writes taskId, and taskId writes seq. When the key is already seq no
		/// branch matches, so the call returns Error.
		/// </summary>
		public SerializationState SerializationCallback(
			IStreamComposer streamComposer,
			ref object serializable)
		{
			var cmd = (global::FinishTaskLuasrvCommand) serializable;
			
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
					_buffer.key.Set("taskId");
					Commons.PutValue(streamComposer, cmd.taskId);

				} else if (key.IsEqual("taskId")) {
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
			
			global::FinishTaskLuasrvCommand cmd;
			// A null context gets a new command built with 0, stored back through ref, so later
			// calls for this object fill the same instance.
			if (context == null) {
				cmd = (global::FinishTaskLuasrvCommand)(context = new global::FinishTaskLuasrvCommand(0));
			} else {
				cmd = (global::FinishTaskLuasrvCommand) context;
			}
			var key = _buffer.key;
			
			if (key.IsEqual ("cmd")) {
				cmd.cmd = Commons.DeserializeString (streamParser);
			} else if (key.IsEqual ("taskId")) {
				cmd.taskId = Commons.DeserializeInt (streamParser);
			} else if (key.IsEqual ("seq")) {
				cmd.seq = Commons.DeserializeInt (streamParser);
			} else {
				// Unknown keys are only logged; no exception is thrown and the object keeps its
				// current values.
				Logs.AddFormat(
					"DesrializationCallback(<{0}>) Unhandled key='{1}'",
					_targetType,
					key);
			}
		}

        private static readonly Type _targetType = typeof(global::FinishTaskLuasrvCommand);

        /// <summary>
        /// ThreadStatic gives each thread its own buffer, which Serialize or Deserialize must set
        /// on that thread before the callbacks read it.
        /// </summary>
        [ThreadStatic]
        private static Buffer _buffer;
	}


}
