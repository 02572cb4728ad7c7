/*
 * Converts a GetRatingListCommand to and from a keyed stream of nine fields, running from cmd
 * through ratingId, pageSize, topSize, bottomSize, nearSize, type and myPlace to seq. Serialize
 * and Deserialize fetch the per-thread Buffer and hand this serializer to Commons, which invokes
 * the callbacks. The buffer's key acts as a cursor recording which field was handled last. myPlace
 * is the only field that may be left out of the output.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
	using PrideRen.StreamSerialization;


	public class GetRatingListCommandStreamSerializer: IStreamSerializer
	{
		public GetRatingListCommandStreamSerializer() { }
		
		public System.Type GetTargetType()
		{
			return _targetType;
		}
		
		public void Serialize(
			IStreamComposer streamComposer,
			object serializable)
		{
			// The check demands the exact runtime type, so a subclass throws, while null is passed
			// on to SerializeObject unchecked.
			if (serializable != null && _targetType != serializable.GetType()) {
				throw new Exception(
					"Wrong type for Serialize: " + serializable.GetType());
			}
			
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}
		
		/// <summary>
		/// Each call advances the key by one field and writes that field's value, so a full pass
		/// goes through the nine keys in the order of the branches below. Once the key is seq, a
		/// further call has no branch to take and returns Error.
		/// </summary>
		public SerializationState SerializationCallback(
			IStreamComposer streamComposer,
			ref object serializable)
		{
			var cmd = (global::GetRatingListCommand) serializable;
			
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
					_buffer.key.Set("ratingId");
					Commons.PutValue(streamComposer, cmd.ratingId);

				} else if (key.IsEqual("ratingId")) {
					_buffer.key.Set("pageSize");
					Commons.PutValue(streamComposer, cmd.pageSize);

				} else if (key.IsEqual("pageSize")) {
					_buffer.key.Set("topSize");
					Commons.PutValue(streamComposer, cmd.topSize);

				} else if (key.IsEqual("topSize")) {
					_buffer.key.Set("bottomSize");
					Commons.PutValue(streamComposer, cmd.bottomSize);

				} else if (key.IsEqual("bottomSize")) {
					_buffer.key.Set("nearSize");
					Commons.PutValue(streamComposer, cmd.nearSize);

				} else if (key.IsEqual("nearSize")) {
					_buffer.key.Set("type");
					Commons.PutValue(streamComposer, cmd.type);

				} else if (key.IsEqual("type")) {
					_buffer.key.Set("myPlace");
					// When myPlace is false, the key still moves to myPlace, but the call returns
					// Success without writing anything. The next call sees myPlace and writes seq,
					// so this serializer puts eight values instead of nine. Reordering these lines
					// would write the false value.
					if (cmd.myPlace == false) { return SerializationState.Success; }
					Commons.PutValue(streamComposer, cmd.myPlace);

				} else if (key.IsEqual("myPlace")) {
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
			
			// Null passes the type check above, so this separate test is what rejects it.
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
			
			global::GetRatingListCommand cmd;
			if (context == null) {
				// The first key for a null context creates the command and returns it through ref,
				// so every later key fills the same instance.
				cmd = (global::GetRatingListCommand)(context = new global::GetRatingListCommand());
			} else {
				cmd = (global::GetRatingListCommand) context;
			}
			var key = _buffer.key;
			
			if (key.IsEqual ("cmd")) {
				cmd.cmd = Commons.DeserializeString (streamParser);
			} else if (key.IsEqual ("ratingId")) {
				cmd.ratingId = Commons.DeserializeInt (streamParser);
			} else if (key.IsEqual ("pageSize")) {
				cmd.pageSize = Commons.DeserializeInt (streamParser);
			} else if (key.IsEqual ("topSize")) {
				cmd.topSize = Commons.DeserializeInt (streamParser);
			} else if (key.IsEqual ("bottomSize")) {
				cmd.bottomSize = Commons.DeserializeInt (streamParser);
			} else if (key.IsEqual ("nearSize")) {
				cmd.nearSize = Commons.DeserializeInt (streamParser);
			} else if (key.IsEqual ("type")) {
				cmd.type = Commons.DeserializeString (streamParser);
			} else if (key.IsEqual ("myPlace")) {
				// If the stream leaves myPlace out, this branch never runs and the field keeps
				// whatever value the command already had.
				cmd.myPlace = Commons.DeserializeBool (streamParser);
			} else if (key.IsEqual ("seq")) {
				cmd.seq = Commons.DeserializeInt (streamParser);
			} else {
				// Unrecognised keys are logged, and the object keeps its values.
				Logs.AddFormat(
					"DesrializationCallback(<{0}>) Unhandled key='{1}'",
					_targetType,
					key);
			}
		}

        private static readonly Type _targetType = typeof(global::GetRatingListCommand);

        /// <summary>
        /// ThreadStatic gives each thread a separate buffer, which the callbacks read after
        /// Serialize or Deserialize has set it.
        /// </summary>
        [ThreadStatic]
        private static Buffer _buffer;
	}


}
