/*
 * Streams a StubCommand as status followed by seq. Serialize and Deserialize bind the per-thread
 * _buffer and hand this serializer to Commons, whose calls return into SerializationCallback or
 * DesrializationCallback. Those callbacks read _buffer.key to know where they are in the field
 * order.
 */
using System;
using PrideRen.NetModule.StreamTransport;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
	public class StubCommandStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(StubCommand); 

		[ThreadStaticAttribute]
		private static PrideRen.StreamSerialization.Buffer _buffer;

		public StubCommandStreamSerializer ()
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
			var castedSerializable = (StubCommand)serializable; 
			// The first call writes status. The next sees status and writes seq, and the third
			// sees seq and returns End.
			if(_buffer.key.IsEmpty()) 
			{ 
				_buffer.key.Set("status"); 
				Commons.PutValue (streamComposer, castedSerializable.status);
				return SerializationState.WithCallback; 
			} 
			// Past the first field the buffer must be keyed, otherwise the write throws with the
			// buffer index.
			if (!_buffer.IdIsKey) 
				throw new Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); 
			var key = _buffer.key; 
			if (key.IsEqual("status")) 
			{ 
				_buffer.key.Set("seq"); 
				Commons.PutValue (streamComposer, castedSerializable.seq);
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
			// Update never creates a StubCommand, so it needs a non-null target of the exact type.
			if (serializable == null) throw new Exception(string.Format("Update<{0}> serializable object is null", _targetType)); 
			Commons.UpdateContainer(streamParser, this, serializable);
		}

		public void DesrializationCallback(IStreamParser streamParser, ref object context) 
		{
			if (!_buffer.IdIsKey)
				throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
			PrideRen.NetModule.StreamTransport.StubCommand castedContext;
			// A null context gets a new StubCommand, assigned back through context so the caller
			// gets the result.
			if (context == null)
				context = castedContext = new PrideRen.NetModule.StreamTransport.StubCommand();
			else 
				castedContext = (PrideRen.NetModule.StreamTransport.StubCommand)context;
			var key = _buffer.key;
			if (key.IsEqual("status")) {
				castedContext.status = Commons.DeserializeBool(streamParser);
				return;
			}
			if (key.IsEqual("seq")) {
				castedContext.seq = Commons.DeserializeInt(streamParser);
				return;
			}
			// An unrecognised key only produces a log entry, and the command keeps its current
			// fields.
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
		}
	}
}
