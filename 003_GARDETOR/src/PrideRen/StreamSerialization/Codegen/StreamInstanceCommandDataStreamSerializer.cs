/*
 * Streams a StreamInstanceCommandData field by field, in the order objectId, ownerId, prefab,
 * position, rotation. The two ids and prefab are written as plain values. Position and rotation
 * are nested objects passed to Serialization rather than single values. Serialize and Deserialize
 * bind the per-thread _buffer and hand this serializer to Commons. The callbacks then use
 * _buffer.key as the cursor through the fields.
 */
using System;
using PrideRen.NetModule.StreamTransport;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.LuasrvModel;

namespace PrideRen.StreamSerialization.Codegen
{
	public class StreamInstanceCommandDataStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(StreamInstanceCommandData); 

		[ThreadStaticAttribute]
		private static PrideRen.StreamSerialization.Buffer _buffer;

		public StreamInstanceCommandDataStreamSerializer ()
		{
		}

		public Type GetTargetType()
		{
			return _targetType;
		}

		public void Serialize(IStreamComposer streamComposer, object serializable)
		{
			if (serializable != null && _targetType != serializable.GetType()) throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable) 
		{
			var castedSerializable = (StreamInstanceCommandData)serializable; 
			// Trace: an empty key writes objectId and sets the key to objectId. The next call sees
			// objectId and writes ownerId, and prefab, position and rotation follow in turn. The
			// call that sees rotation returns End, so a full write takes six calls.
			if(_buffer.key.IsEmpty()) 
			{ 
				_buffer.key.Set("objectId"); 
				Commons.PutValue (streamComposer, castedSerializable.objectId);
				return SerializationState.WithCallback; 
			} 
			// Once a field has been written, the buffer must hold a key. Any other state throws
			// and quotes the buffer index.
			if (!_buffer.IdIsKey) 
				throw new Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); 
			var key = _buffer.key; 
			if (key.IsEqual("objectId")) 
			{ 
				_buffer.key.Set("ownerId"); 
				Commons.PutValue (streamComposer, castedSerializable.ownerId);
				return SerializationState.WithCallback; 
			} 
			if (key.IsEqual("ownerId")) 
			{ 
				_buffer.key.Set("prefab"); 
				Commons.PutValue (streamComposer, castedSerializable.prefab);
				return SerializationState.WithCallback; 
			} 
			if (key.IsEqual("prefab")) 
			{ 
				_buffer.key.Set("position"); 
				Serialization.Serialize(streamComposer, castedSerializable.position);
				return SerializationState.WithCallback; 
			} 
			if (key.IsEqual("position")) 
			{ 
				_buffer.key.Set("rotation"); 
				Serialization.Serialize(streamComposer, castedSerializable.rotation);
				return SerializationState.WithCallback; 
			} 
			return SerializationState.End; 
		}

		public object Deserialize(IStreamParser streamParser) 
		{
			Commons.GetBuffer(streamParser, ref _buffer); 
			return Commons.DeserializeContainer(streamParser, this); 
		} 

		public void Update(IStreamParser streamParser, ref object serializable) 
		{
			if (serializable != null && _targetType != serializable.GetType()) throw new Exception("Wrong type for Update: " + serializable.GetType());
			if (serializable == null) throw new Exception(string.Format("Update<{0}> serializable object is null", _targetType)); 
			Commons.UpdateContainer(streamParser, this, serializable);
		}

		public void DesrializationCallback(IStreamParser streamParser, ref object context) 
		{
			if (!_buffer.IdIsKey)
				throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
			global::StreamInstanceCommandData castedContext;
			// A missing context gets a new object, assigned back to context so the caller keeps
			// the one being filled.
			if (context == null)
				context = castedContext = new global::StreamInstanceCommandData();
			else 
				castedContext = (global::StreamInstanceCommandData)context;
			var key = _buffer.key;
			if (key.IsEqual("objectId")) {
				castedContext.objectId = Commons.DeserializeInt(streamParser);
				return;
			}
			if (key.IsEqual("ownerId")) {
				castedContext.ownerId = Commons.DeserializeInt(streamParser);
				return;
			}
			if (key.IsEqual("prefab")) {
				castedContext.prefab = Commons.DeserializeString(streamParser);
				return;
			}
			if (key.IsEqual("position")) {
				// Position and rotation are rebuilt through Serialization.Deserialize, replacing
				// the whole nested value rather than updating its parts.
				castedContext.position = Serialization.Deserialize<global::StreamSerializationVector3>(streamParser);
				return;
			}
			if (key.IsEqual("rotation")) {
				castedContext.rotation = Serialization.Deserialize<global::StreamSerializationQuaternion>(streamParser);
				return;
			}
			// Unknown keys are logged, not thrown, and leave the object unchanged.
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
		}
	}
}
