/*
 * Writes and reads a PartyAssignLeaderLuasrvCommand as a keyed container of cmd, memberId and seq.
 * Serialize and Deserialize bind the thread-static _buffer with Commons.GetBuffer, then let
 * Commons call SerializationCallback or DesrializationCallback once per field. On the write side,
 * the buffer's key says which field was put last and so which comes next. On the read side, it
 * says which field to assign.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
	public class PartyAssignLeaderLuasrvCommandStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(PartyAssignLeaderLuasrvCommand);

		[ThreadStatic]
		private static Buffer _buffer;

		public PartyAssignLeaderLuasrvCommandStreamSerializer()
		{
		}

		public Type GetTargetType()
		{
			return _targetType;
		}

		public void Serialize(IStreamComposer streamComposer, object serializable)
		{
			// Only the exact runtime type gets through; null is allowed.
			if (serializable != null && _targetType != serializable.GetType())
			{
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}

			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
		{
			var ser = (PartyAssignLeaderLuasrvCommand)serializable;
			if (_buffer.key.IsEmpty())
			{
				// The key is empty only on the first call for this object, and that call writes
				// cmd.
				_buffer.key.Set("cmd"); Commons.PutValue(streamComposer, ser.cmd);
				return SerializationState.Continue;
			}

			// From the second call on, the buffer must hold a key or the write fails.
			if (!_buffer.IdIsKey)
			{
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}

			Buffer.KeyString key = _buffer.key;
			{


				// Trace: key cmd writes memberId, and key memberId writes seq. On the fourth call
				// the key is seq and the container is closed.
				if (key.IsEqual("cmd"))
				{
					_buffer.key.Set("memberId"); Commons.PutValue(streamComposer, ser.memberId);
					return SerializationState.Continue;
				}


				if (key.IsEqual("memberId"))
				{
					_buffer.key.Set("seq"); Commons.PutValue(streamComposer, ser.seq);
					return SerializationState.Continue;
				}
			}

			return SerializationState.MustExitContainer;
		}

		public object Deserialize(IStreamParser streamParser)
		{
			Commons.GetBuffer(streamParser, ref _buffer);
			return Commons.DeserializeContainer(streamParser, this);
		}

		public void Update(IStreamParser streamParser, ref object serializable)
		{
			if (serializable != null && _targetType != serializable.GetType())
			{
				throw new Exception("Wrong type for Update: " + serializable.GetType());
			}

			if (serializable == null)
			{
				// Update works on an existing object and so rejects null.
				throw new Exception($"Update<{_targetType}> serializable object is null");
			}

			Commons.UpdateContainer(streamParser, this, serializable);
		}

		public void DesrializationCallback(IStreamParser streamParser, ref object context)
		{
			if (!_buffer.IdIsKey)
			{
				throw new Exception($"<{GetType()}>DesrializationCallback(context={context}) buffer.Id isn't key");
			}

			PartyAssignLeaderLuasrvCommand obj;
			if (context == null)
			{
				// Made only for a null context and stored back, so memberId and seq land on the
				// same object as cmd.
				context = obj = new PartyAssignLeaderLuasrvCommand(0);
			}
			else
			{
				obj = (PartyAssignLeaderLuasrvCommand)context;
			}

			Buffer.KeyString key = _buffer.key;
			if (key.IsEqual("cmd"))
			{
				obj.cmd = Commons.DeserializeString(streamParser);
			}
			else if (key.IsEqual("memberId"))
			{
				obj.memberId = Commons.DeserializeInt(streamParser);
			}
			else if (key.IsEqual("seq"))
			{
				obj.seq = Commons.DeserializeInt(streamParser);
			}
			else
			{
				// An unmatched key is logged instead of thrown.
				Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
			}
		}

	}
}
