/*
 * Writes and reads a JoinMatchMakerLuasrvCommand as a keyed container in the order cmd, pings,
 * bucketTypeId, seq. The thread-static _buffer key carries the position between calls.
 * Commons.GetBuffer has to bind that buffer on the current thread before Commons calls
 * SerializationCallback or DesrializationCallback. pings is a string-to-int dictionary, written
 * with Commons.PutDictionary and read with Commons.GetDictionary. bucketTypeId is put only when it
 * is not zero.
 */
using System;
using System.Collections.Generic;

namespace PrideRen.StreamSerialization.Codegen
{
	public class JoinMatchMakerLuasrvCommandStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(JoinMatchMakerLuasrvCommand);

		[ThreadStatic]
		private static Buffer _buffer;

        public JoinMatchMakerLuasrvCommandStreamSerializer()
		{
		}

		public Type GetTargetType()
		{
			return _targetType;
		}

		public void Serialize(IStreamComposer streamComposer, object serializable)
		{
			if (serializable != null && _targetType != serializable.GetType())
			{
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}

			// _buffer goes by ref, so GetBuffer can replace the thread-static value that the
			// callbacks read afterwards.
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
		{
			var ser = (JoinMatchMakerLuasrvCommand)serializable;
			if (_buffer.key.IsEmpty())
			{
				_buffer.key.Set("cmd"); Commons.PutValue(streamComposer, ser.cmd);
				return SerializationState.Continue;
			}

			if (!_buffer.IdIsKey)
			{
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}

			Buffer.KeyString key = _buffer.key;
			{


				if (key.IsEqual("cmd"))
				{
					// Each dictionary value is written with Commons.PutValue, which matches the
					// DeserializeInt used for values on the read side.
					_buffer.key.Set("pings"); Commons.PutDictionary<string, int>(streamComposer, ser.pings, Commons.PutValue);
					return SerializationState.Continue;
				}


				if (key.IsEqual("pings"))
				{
					// The key moves on even when no value is put, so the next call still reaches
					// seq. Trace: a bucketTypeId of 0 writes nothing, and a bucketTypeId of 5
					// writes 5.
					_buffer.key.Set("bucketTypeId");
					if (ser.bucketTypeId!=0) {
					 Commons.PutValue(streamComposer, ser.bucketTypeId);
					}
					return SerializationState.Continue;
				}


				if (key.IsEqual("bucketTypeId"))
				{
					_buffer.key.Set("seq"); Commons.PutValue(streamComposer, ser.seq);
					return SerializationState.Continue;
				}
			}

			// Reached on the fifth call, once the key is seq.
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

			JoinMatchMakerLuasrvCommand obj;
			if (context == null)
			{
				// A zero bucketTypeId is never put, so when read back that field keeps the value
				// it has after this constructor call.
				context = obj = new JoinMatchMakerLuasrvCommand(null, 0);
			}
			else
			{
				obj = (JoinMatchMakerLuasrvCommand)context;
			}

			Buffer.KeyString key = _buffer.key;
			if (key.IsEqual("cmd"))
			{
				obj.cmd = Commons.DeserializeString(streamParser);
			}
			else if (key.IsEqual("pings"))
			{
				// Builds a new Dictionary<string, int> and reads each value with DeserializeInt.
				// The result replaces any dictionary already on the object; it is not merged.
				obj.pings = Commons.GetDictionary<Dictionary<string, int>, string, int>(streamParser, Commons.DeserializeInt);
			}
			else if (key.IsEqual("bucketTypeId"))
			{
				obj.bucketTypeId = Commons.DeserializeInt(streamParser);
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
