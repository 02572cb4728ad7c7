/*
 * Converts a StoreCustomDataLuasrvCommand to and from a keyed stream, one field per callback, in
 * the order cmd, key, val, seq. Serialize and Deserialize bind the per-thread _buffer through
 * Commons and pass this serializer on, so Commons can call back into SerializationCallback or
 * DesrializationCallback. Both callbacks read _buffer.key to find their place. On write it names
 * the field last emitted, so each call moves to the next one. On read it names the field about to
 * be parsed.
 */
using System;
using PrideRen.NetModule.StreamTransport;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.LuasrvModel;

namespace PrideRen.StreamSerialization.Codegen
{
	public class StoreCustomDataLuasrvCommandStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(StoreCustomDataLuasrvCommand); 

		/// <summary>
		/// There is one buffer per thread and per serializer class, shared by every instance on
		/// that thread. It holds the key between callbacks, so the callbacks only work after
		/// Serialize or Deserialize has bound it.
		/// </summary>
		[ThreadStaticAttribute]
		private static PrideRen.StreamSerialization.Buffer _buffer;

		public StoreCustomDataLuasrvCommandStreamSerializer ()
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
			var castedSerializable = (StoreCustomDataLuasrvCommand)serializable; 
			// An empty key means nothing has been written yet, so the first call always starts
			// with cmd.
			if(_buffer.key.IsEmpty()) 
			{ 
				_buffer.key.Set("cmd"); 
				Commons.PutValue (streamComposer, castedSerializable.cmd);
				return SerializationState.WithCallback; 
			} 
			if (!_buffer.IdIsKey) 
				throw new Exception(string.Format("Unhandled buffer index={0}", _buffer.index)); 
			var key = _buffer.key; 
			if (key.IsEqual("cmd")) 
			{ 
				_buffer.key.Set("key"); 
				Commons.PutValue<string>(streamComposer, castedSerializable.key);
				return SerializationState.WithCallback; 
			} 
			if (key.IsEqual("key")) 
			{ 
				_buffer.key.Set("val"); 
				// A null val writes nothing, but the key still becomes val. The next call
				// therefore goes on to seq, and val is left out of the stream.
				if(castedSerializable.val == null) {
					return SerializationState.WithCallback; 
				} 
				Commons.PutValue<string>(streamComposer, castedSerializable.val);
				return SerializationState.WithCallback; 
			} 
			if (key.IsEqual("val")) 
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
			// Update fills an existing object in place, so unlike Deserialize it needs a non-null
			// target of the exact type.
			if (serializable == null) throw new Exception(string.Format("Update<{0}> serializable object is null", _targetType)); 
			Commons.UpdateContainer(streamParser, this, serializable);
		}

		public void DesrializationCallback(IStreamParser streamParser, ref object context) 
		{
			if (!_buffer.IdIsKey)
				throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
			global::StoreCustomDataLuasrvCommand castedContext;
			// With no existing object, a new one is built with null arguments and stored back
			// through context so the caller receives it.
			if (context == null)
				context = castedContext = new global::StoreCustomDataLuasrvCommand(null, null);
			else 
				castedContext = (global::StoreCustomDataLuasrvCommand)context;
			var key = _buffer.key;
			if (key.IsEqual("cmd")) {
				castedContext.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if (key.IsEqual("key")) {
				castedContext.key = Commons.DeserializeString(streamParser);
				return;
			}
			if (key.IsEqual("val")) {
				castedContext.val = Commons.DeserializeString(streamParser);
				return;
			}
			if (key.IsEqual("seq")) {
				castedContext.seq = Commons.DeserializeInt(streamParser);
				return;
			}
			Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
		}
	}
}
