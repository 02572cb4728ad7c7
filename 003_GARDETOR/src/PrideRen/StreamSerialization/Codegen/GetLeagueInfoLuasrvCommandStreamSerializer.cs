/*
 * Handles GetLeagueInfoLuasrvCommand in both directions using the fields cmd, leagueId and seq. On
 * output, SerializationCallback steps through the fields one call at a time. On input,
 * DesrializationCallback assigns whichever field the buffer key names. Both depend on the thread's
 * Buffer, which Serialize or Deserialize fetches through Commons.GetBuffer before handing control
 * to Commons.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
	using PrideRen.StreamSerialization;


	public class GetLeagueInfoLuasrvCommandStreamSerializer: IStreamSerializer
	{
		public GetLeagueInfoLuasrvCommandStreamSerializer() { }
		
		public System.Type GetTargetType()
		{
			return _targetType;
		}
		
		public void Serialize(
			IStreamComposer streamComposer,
			object serializable)
		{
			// A command of the exact target type passes, and so does null; anything else,
			// including a subclass, throws.
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception(
					"Wrong type for Serialize: " + serializable.GetType());
			}
			
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}
		
		/// <summary>
		/// Each call writes the field after the one the key names, after first moving the key onto
		/// it. Example: key cmd becomes leagueId and writes cmd.leagueId; key leagueId becomes seq
		/// and writes cmd.seq. A call made with the key at seq returns Error.
		/// </summary>
		public SerializationState SerializationCallback(
			IStreamComposer streamComposer,
			ref object serializable)
		{
			var cmd = (global::GetLeagueInfoLuasrvCommand) serializable;
			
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
					_buffer.key.Set("leagueId");
					Commons.PutValue(streamComposer, cmd.leagueId);

				} else if (key.IsEqual("leagueId")) {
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
			// A null argument slips past this check but is stopped by the next one, so Update
			// always needs an existing object.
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
			
			global::GetLeagueInfoLuasrvCommand cmd;
			if (context == null) {
				// The first key for a null context creates the command with the argument 0 and
				// returns it through ref, so the remaining keys fill that same object.
				cmd = (global::GetLeagueInfoLuasrvCommand)(context = new global::GetLeagueInfoLuasrvCommand(0));
			} else {
				cmd = (global::GetLeagueInfoLuasrvCommand) context;
			}
			var key = _buffer.key;
			
			if (key.IsEqual ("cmd")) {
				cmd.cmd = Commons.DeserializeString (streamParser);
			} else if (key.IsEqual ("leagueId")) {
				cmd.leagueId = Commons.DeserializeInt (streamParser);
			} else if (key.IsEqual ("seq")) {
				cmd.seq = Commons.DeserializeInt (streamParser);
			} else {
				// Unrecognised keys are logged instead of thrown, and the command keeps its
				// current values.
				Logs.AddFormat(
					"DesrializationCallback(<{0}>) Unhandled key='{1}'",
					_targetType,
					key);
			}
		}

        private static readonly Type _targetType = typeof(global::GetLeagueInfoLuasrvCommand);

        /// <summary>
        /// Per-thread storage means serializations running on different threads do not overwrite
        /// each other's key.
        /// </summary>
        [ThreadStatic]
        private static Buffer _buffer;
	}


}
