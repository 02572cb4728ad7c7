/*
 * Streams a StreamSerializationVector3 as three float components x, y, z. Serialize and
 * Deserialize bind the per-thread _buffer and let Commons call back into this serializer.
 * _buffer.key is the cursor that tells each callback which component comes next on write, or which
 * one is arriving on read.
 */
using System;
using PrideRen.NetModule.StreamTransport;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.LuasrvModel;

namespace PrideRen.StreamSerialization.Codegen
{
	public class StreamSerializationVector3StreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(StreamSerializationVector3); 

		[ThreadStaticAttribute]
		private static PrideRen.StreamSerialization.Buffer _buffer;

		public StreamSerializationVector3StreamSerializer ()
		{
		}

		public Type GetTargetType()
		{
			return _targetType;
		}

		public void Serialize(IStreamComposer streamComposer, object serializable)
		{
			// Only an object whose runtime type is exactly StreamSerializationVector3 passes, and
			// null is let through to Commons.
			if (serializable != null && _targetType != serializable.GetType()) throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable) 
		{
			var castedSerializable = (StreamSerializationVector3)serializable; 
			// Write trace: an empty key writes x, x writes y, and y writes z. The call that sees z
			// returns End, so a vector takes four calls.
			if(_buffer.key.IsEmpty()) 
			{ 
				_buffer.key.Set("x"); 
				Commons.PutValue (streamComposer, castedSerializable.x);
				return SerializationState.WithCallback; 
			} 
			// A non-empty buffer that is not keyed throws, naming the buffer index.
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
			// Update needs an existing vector to fill, so null is rejected here before reaching
			// Commons.
			if (serializable == null) throw new Exception(string.Format("Update<{0}> serializable object is null", _targetType)); 
			Commons.UpdateContainer(streamParser, this, serializable);
		}

		public void DesrializationCallback(IStreamParser streamParser, ref object context) 
		{
			// Reading also requires a keyed buffer, otherwise it throws with the context in the
			// message.
			if (!_buffer.IdIsKey)
				throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
			global::StreamSerializationVector3 castedContext;
			// No context means a new vector is created and stored back through context for the
			// caller.
			if (context == null)
				context = castedContext = new global::StreamSerializationVector3();
			else 
				castedContext = (global::StreamSerializationVector3)context;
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
			// Keys other than x, y or z are logged and ignored.
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
		}
	}
}
