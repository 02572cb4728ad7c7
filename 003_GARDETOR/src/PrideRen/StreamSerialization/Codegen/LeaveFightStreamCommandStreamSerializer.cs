/*
 * Writes and reads a LeaveFightStreamCommand as a keyed container of two fields: cmd, then seq.
 * The thread-static _buffer, bound by Commons.GetBuffer in Serialize or Deserialize, carries the
 * current key between Commons and the two callbacks. Writing takes three calls: one puts cmd, one
 * puts seq, and one exits once the key is seq.
 */
using System;

namespace PrideRen.StreamSerialization.Codegen
{
	public class LeaveFightStreamCommandStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(LeaveFightStreamCommand);

		[ThreadStatic]
		private static Buffer _buffer;

		public LeaveFightStreamCommandStreamSerializer()
		{
		}

		public Type GetTargetType()
		{
			return _targetType;
		}

		public void Serialize(IStreamComposer streamComposer, object serializable)
		{
			// Only the exact type is accepted. A null value goes on to SerializeObject.
			if (serializable != null && _targetType != serializable.GetType())
			{
				throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			}

			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
		{
			var ser = (LeaveFightStreamCommand)serializable;
			// On the first call the key is empty, which selects cmd.
			if (_buffer.key.IsEmpty())
			{
				_buffer.key.Set("cmd"); Commons.PutValue(streamComposer, ser.cmd);
				return SerializationState.Continue;
			}

			// After the first call the buffer must hold a key; any other state is treated as an
			// error.
			if (!_buffer.IdIsKey)
			{
				throw new Exception($"Unhandled buffer index={_buffer.index}");
			}

			Buffer.KeyString key = _buffer.key;
			{


				if (key.IsEqual("cmd"))
				{
					_buffer.key.Set("seq"); Commons.PutValue(streamComposer, ser.seq);
					return SerializationState.Continue;
				}
			}

			// Key seq, or any key not listed above, ends the container.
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

			LeaveFightStreamCommand obj;
			if (context == null)
			{
				// Created on the first key when Commons passes a null context. It is stored back
				// so later keys reach the same object.
				context = obj = new LeaveFightStreamCommand();
			}
			else
			{
				obj = (LeaveFightStreamCommand)context;
			}

			Buffer.KeyString key = _buffer.key;
			if (key.IsEqual("cmd"))
			{
				obj.cmd = Commons.DeserializeString(streamParser);
			}
			else if (key.IsEqual("seq"))
			{
				obj.seq = Commons.DeserializeInt(streamParser);
			}
			else
			{
				// An unrecognised key is logged and otherwise ignored.
				Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
			}
		}

	}
}
