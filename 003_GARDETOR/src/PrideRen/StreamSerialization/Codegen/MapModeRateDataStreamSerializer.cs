/*
 * Writes and reads a MapModeRateData whose single field, PlayCountByMapModeId, is an int-to-int
 * dictionary. Serialize and Deserialize bind the thread-static _buffer through Commons.GetBuffer,
 * and then Commons calls back per field. The write side needs only two calls: the first sets the
 * key and puts the dictionary, and the second sees a non-empty key and exits the container.
 */
using System;
using System.Collections.Generic;

namespace PrideRen.StreamSerialization.Codegen
{
	public class MapModeRateDataStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(MapModeRateData);

		[ThreadStatic]
		private static Buffer _buffer;

		public MapModeRateDataStreamSerializer()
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

			// GetBuffer sets up this thread's _buffer before SerializeObject starts calling the
			// callback.
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
		{
			var ser = (MapModeRateData)serializable;
			if (_buffer.key.IsEmpty())
			{
				// The key is set before the null test, so a null dictionary still moves the cursor
				// and the next call exits. Trace: null puts no value, while a map {3:10} is put
				// through PutDictionary.
				_buffer.key.Set("PlayCountByMapModeId");
				if (ser.PlayCountByMapModeId==null) {
				 return SerializationState.Continue;
				}
				Commons.PutDictionary<int, int>(streamComposer, ser.PlayCountByMapModeId, Commons.PutValue);
				return SerializationState.Continue;
			}

			// With only one field there is no key check here, so any non-empty key ends the
			// container.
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
				// Reading still requires the buffer to hold a key, even though only one key is
				// recognised.
				throw new Exception($"<{GetType()}>DesrializationCallback(context={context}) buffer.Id isn't key");
			}

			MapModeRateData obj;
			if (context == null)
			{
				// If the stream has no PlayCountByMapModeId value, the field keeps what this
				// constructor gives it.
				context = obj = new MapModeRateData();
			}
			else
			{
				obj = (MapModeRateData)context;
			}

			Buffer.KeyString key = _buffer.key;
			if (key.IsEqual("PlayCountByMapModeId"))
			{
				// Values are read with DeserializeInt. The new dictionary replaces the field; it
				// is not merged into the old one.
				obj.PlayCountByMapModeId = Commons.GetDictionary<Dictionary<int, int>, int, int>(streamParser, Commons.DeserializeInt);
			}
			else
			{
				Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
			}
		}

	}
}
