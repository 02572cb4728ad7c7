/*
 * Writes and reads a StreamActionAnswer whose only field, streamAction, is a nested object handled
 * by the general Serialization entry points. Serialize and Deserialize bind the per-thread _buffer
 * and pass this serializer to Commons, whose calls come back into the two callbacks.
 */
using System;
using PrideRen.NetModule.StreamTransport;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
	public class StreamActionAnswerStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(StreamActionAnswer); 

		[ThreadStaticAttribute]
		private static PrideRen.StreamSerialization.Buffer _buffer;

		public StreamActionAnswerStreamSerializer ()
		{
		}

		public Type GetTargetType()
		{
			return _targetType;
		}

		public void Serialize(IStreamComposer streamComposer, object serializable)
		{
			// The check compares exact types, so any other runtime type throws, while null is
			// passed on to Commons.
			if (serializable != null && _targetType != serializable.GetType()) throw new Exception("Wrong type for Serialize: " + serializable.GetType());
			Commons.GetBuffer(streamComposer, ref _buffer);
			Commons.SerializeObject(streamComposer, this, serializable);
		}

		public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable) 
		{
			var castedSerializable = (StreamActionAnswer)serializable; 
			// With one field there are only two states: an empty key writes streamAction and asks
			// for another callback, and any later key ends the object.
			if(_buffer.key.IsEmpty()) 
			{ 
				_buffer.key.Set("streamAction"); 
				Serialization.Serialize(streamComposer, castedSerializable.streamAction);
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
			PrideRen.NetModule.StreamTransport.StreamActionAnswer castedContext;
			// A null context means a new answer is created and written back through context so the
			// caller receives it.
			if (context == null)
				context = castedContext = new PrideRen.NetModule.StreamTransport.StreamActionAnswer();
			else 
				castedContext = (PrideRen.NetModule.StreamTransport.StreamActionAnswer)context;
			var key = _buffer.key;
			if (key.IsEqual("streamAction")) {
				castedContext.streamAction = Serialization.Deserialize<PrideRen.NetModule.StreamTransport.TActionStreamCommand>(streamParser);
				return;
			}
			// An unexpected key is only logged, and the answer keeps whatever it already held.
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
		}
	}
}
