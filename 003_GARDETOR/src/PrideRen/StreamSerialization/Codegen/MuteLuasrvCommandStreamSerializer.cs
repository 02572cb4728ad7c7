/*
 * Writes and reads a MuteLuasrvCommand as a keyed container in the order cmd, nick, duration,
 * reason, seq. Commons.GetBuffer binds the thread-static _buffer before Commons calls the
 * callbacks. When writing, its key records the last field written and each call puts the next one.
 * When reading, the key picks the field to fill: nick and reason as strings, duration and seq as
 * ints.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
	public class MuteLuasrvCommandStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(MuteLuasrvCommand);

		[ThreadStatic]
		private static Buffer _buffer;

		public MuteLuasrvCommandStreamSerializer()
		{
		}

		public Type GetTargetType()
		{
			return _targetType;
		}

		/// <summary>
		/// Exact-type check only; null is passed on to SerializeObject.
		/// </summary>
		public void Serialize(IStreamComposer streamComposer, object serializable)
		{
			if (serializable != null && _targetType != serializable.GetType())
			{
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}

			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
		{
			var ser = (MuteLuasrvCommand)serializable;
			if (_buffer.key.IsEmpty())
			{
				// An empty key marks the first call, so cmd always comes first.
				_buffer.key.Set("cmd"); Commons.PutValue(streamComposer, ser.cmd);
				return SerializationState.Continue;
			}

			if (!_buffer.IdIsKey)
			{
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}

			// Each branch below moves the key and returns at once, so one call writes exactly one
			// field.
			Buffer.KeyString key = _buffer.key;
			{


				// Trace: cmd leads to nick, nick to duration, duration to reason, and reason to
				// seq. On the sixth call the key is seq, nothing matches, and the container is
				// exited.
				if (key.IsEqual("cmd"))
				{
					_buffer.key.Set("nick"); Commons.PutValue(streamComposer, ser.nick);
					return SerializationState.Continue;
				}


				if (key.IsEqual("nick"))
				{
					_buffer.key.Set("duration"); Commons.PutValue(streamComposer, ser.duration);
					return SerializationState.Continue;
				}


				if (key.IsEqual("duration"))
				{
					_buffer.key.Set("reason"); Commons.PutValue(streamComposer, ser.reason);
					return SerializationState.Continue;
				}


				if (key.IsEqual("reason"))
				{
					_buffer.key.Set("seq"); Commons.PutValue(streamComposer, ser.seq);
					return SerializationState.Continue;
				}
			}

			// Also reached for any key outside the five fields.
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
				// Update fills an existing object, so a null one is refused.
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

			MuteLuasrvCommand obj;
			if (context == null)
			{
				// A field whose key is absent from the stream keeps the value this constructor
				// call gives it.
				context = obj = new MuteLuasrvCommand(null, 0, null);
			}
			else
			{
				obj = (MuteLuasrvCommand)context;
			}

			Buffer.KeyString key = _buffer.key;
			if (key.IsEqual("cmd"))
			{
				obj.cmd = Commons.DeserializeString(streamParser);
			}
			else if (key.IsEqual("nick"))
			{
				obj.nick = Commons.DeserializeString(streamParser);
			}
			else if (key.IsEqual("duration"))
			{
				obj.duration = Commons.DeserializeInt(streamParser);
			}
			else if (key.IsEqual("reason"))
			{
				obj.reason = Commons.DeserializeString(streamParser);
			}
			else if (key.IsEqual("seq"))
			{
				obj.seq = Commons.DeserializeInt(streamParser);
			}
			else
			{
				// An unknown key is logged and does not stop the read.
				Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
			}
		}

	}
}
