/*
 * Streams a StreamSerializationQuaternion as four float components in the order x, y, z, w.
 * Serialize and Deserialize bind the thread-static _buffer and hand this serializer to Commons.
 * The write callback uses _buffer.key as a cursor naming the component just written. The read
 * callback uses it to pick the component being parsed.
 */
using System;
using PrideRen.NetModule.StreamTransport;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.LuasrvModel;

namespace PrideRen.StreamSerialization.Codegen
{
	public class StreamSerializationQuaternionStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(StreamSerializationQuaternion); 

		/// <summary>
		/// Thread-static and shared by every instance of this serializer on the thread, so the
		/// callbacks depend on Serialize or Deserialize having bound it first.
		/// </summary>
		[ThreadStaticAttribute]
		private static PrideRen.StreamSerialization.Buffer _buffer;

		public StreamSerializationQuaternionStreamSerializer ()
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
			var castedSerializable = (StreamSerializationQuaternion)serializable; 
			// Trace of a write: an empty key writes x, key x writes y, key y writes z, and key z
			// writes w. Key w falls through to End, so a quaternion takes five calls.
			if(_buffer.key.IsEmpty()) 
			{ 
				_buffer.key.Set("x"); 
				Commons.PutValue (streamComposer, castedSerializable.x);
				return SerializationState.WithCallback; 
			} 
			if (!_buffer.IdIsKey) 
				throw new Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); 
			var key = _buffer.key; 
			if (key.IsEqual("x")) 
			{ 
				_buffer.key.Set("y"); 
				Commons.PutValue (streamComposer, castedSerializable.y);
				return SerializationState.WithCallback; 
			} 
			if (key.IsEqual("y")) 
			{ 
				_buffer.key.Set("z"); 
				Commons.PutValue (streamComposer, castedSerializable.z);
				return SerializationState.WithCallback; 
			} 
			if (key.IsEqual("z")) 
			{ 
				_buffer.key.Set("w"); 
				Commons.PutValue (streamComposer, castedSerializable.w);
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
			// The type test is exact equality, so any other runtime type throws before Commons is
			// reached.
			if (serializable != null && _targetType != serializable.GetType()) throw new Exception("Wrong type for Update: " + serializable.GetType());
			if (serializable == null) throw new Exception(string.Format("Update<{0}> serializable object is null", _targetType)); 
			Commons.UpdateContainer(streamParser, this, serializable);
		}

		public void DesrializationCallback(IStreamParser streamParser, ref object context) 
		{
			if (!_buffer.IdIsKey)
				throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
			global::StreamSerializationQuaternion castedContext;
			// With no context, a new quaternion is created and stored into context for the caller.
			if (context == null)
				context = castedContext = new global::StreamSerializationQuaternion();
			else 
				castedContext = (global::StreamSerializationQuaternion)context;
			var key = _buffer.key;
			if (key.IsEqual("x")) {
				castedContext.x = Commons.DeserializeFloat(streamParser);
				return;
			}
			if (key.IsEqual("y")) {
				castedContext.y = Commons.DeserializeFloat(streamParser);
				return;
			}
			if (key.IsEqual("z")) {
				castedContext.z = Commons.DeserializeFloat(streamParser);
				return;
			}
			if (key.IsEqual("w")) {
				castedContext.w = Commons.DeserializeFloat(streamParser);
				return;
			}
			// An unknown key is logged and no component is assigned.
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
		}
	}
}
