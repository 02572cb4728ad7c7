/*
 * Reads and writes a StreamInstanceAnswer, which carries one StreamInstanceCommand in
 * streamInstance. The write side emits that field in the first callback and ends on the next. The
 * read side fills it when the buffer key is streamInstance. _buffer, bound by Serialize or
 * Deserialize through Commons, carries that key between calls.
 */
using System;
using PrideRen.NetModule.StreamTransport;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.LuasrvModel;

namespace PrideRen.StreamSerialization.Codegen
{
	public class StreamInstanceAnswerStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(StreamInstanceAnswer); 

		/// <summary>
		/// Thread-static, so threads serializing at the same time do not share key state.
		/// </summary>
		[ThreadStaticAttribute]
		private static PrideRen.StreamSerialization.Buffer _buffer;

		public StreamInstanceAnswerStreamSerializer ()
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
			var castedSerializable = (StreamInstanceAnswer)serializable; 
			if(_buffer.key.IsEmpty()) 
			{ 
				_buffer.key.Set("streamInstance"); 
				Serialization.Serialize(streamComposer, castedSerializable.streamInstance);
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
			// Update fills an object that already exists, so a null target is an error rather than
			// a request to create one.
			if (serializable == null) throw new Exception(string.Format("Update<{0}> serializable object is null", _targetType)); 
			Commons.UpdateContainer(streamParser, this, serializable);
		}

		public void DesrializationCallback(IStreamParser streamParser, ref object context) 
		{
			// The callback only handles keyed entries. If the buffer holds anything other than a
			// key, it throws and puts the context in the message.
			if (!_buffer.IdIsKey)
				throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
			global::StreamInstanceAnswer castedContext;
			if (context == null)
				context = castedContext = new global::StreamInstanceAnswer();
			else 
				castedContext = (global::StreamInstanceAnswer)context;
			var key = _buffer.key;
			if (key.IsEqual("streamInstance")) {
				// The nested command is read through the generic Serialization.Deserialize for
				// StreamInstanceCommand and replaces any earlier value.
				castedContext.streamInstance = Serialization.Deserialize<global::StreamInstanceCommand>(streamParser);
				return;
			}
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
		}
	}
}
