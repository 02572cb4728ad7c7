/*
 * Streams a StreamInstanceCommand as cmd, then the data list, then seq. The list is written with
 * Commons.PutList and read with Commons.GetList, each given the matching Serialization function
 * for StreamInstanceCommandData as the per-element handler. Serialize and Deserialize bind the
 * per-thread _buffer to the composer or parser and let Commons call back. _buffer.key records
 * which field has been reached between calls.
 */
using System;
using System.Collections.Generic;
using PrideRen.NetModule.StreamTransport;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.LuasrvModel;

namespace PrideRen.StreamSerialization.Codegen
{
	public class StreamInstanceCommandStreamSerializer : IStreamSerializer
	{
		private static readonly Type _targetType = typeof(StreamInstanceCommand); 

		[ThreadStaticAttribute]
		private static PrideRen.StreamSerialization.Buffer _buffer;

		public StreamInstanceCommandStreamSerializer ()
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
			var castedSerializable = (StreamInstanceCommand)serializable; 
			// An empty key marks the start of the object, so cmd is always the first field
			// written.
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
				_buffer.key.Set("data"); 
				// PutList receives Serialization.Serialize<StreamInstanceCommandData> as its
				// element writer, so each element goes out as a nested object rather than a plain
				// value.
				Commons.PutList<StreamInstanceCommandData>(streamComposer, castedSerializable.data, Serialization.Serialize<StreamInstanceCommandData>);
				return SerializationState.WithCallback; 
			} 
			if (key.IsEqual("data")) 
			{ 
				_buffer.key.Set("seq"); 
				Commons.PutValue (streamComposer, castedSerializable.seq);
				return SerializationState.WithCallback; 
			} 
			// This is reached after seq, or for any unexpected key, and ends the object. Writing
			// all three fields takes four calls.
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
			// Update requires an existing object because it fills fields in place instead of
			// creating one.
			if (serializable == null) throw new Exception(string.Format("Update<{0}> serializable object is null", _targetType)); 
			Commons.UpdateContainer(streamParser, this, serializable);
		}

		public void DesrializationCallback(IStreamParser streamParser, ref object context) 
		{
			if (!_buffer.IdIsKey)
				throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));
			global::StreamInstanceCommand castedContext;
			if (context == null)
				context = castedContext = new global::StreamInstanceCommand();
			else 
				castedContext = (global::StreamInstanceCommand)context;
			var key = _buffer.key;
			if (key.IsEqual("cmd")) {
				castedContext.cmd = Commons.DeserializeString(streamParser);
				return;
			}
			if (key.IsEqual("data")) {
				// The field is assigned whatever GetList returns, so an earlier list is replaced,
				// not appended to.
				castedContext.data = Commons.GetList<
					List<global::StreamInstanceCommandData>, global::StreamInstanceCommandData>(streamParser, Serialization.Deserialize<global::StreamInstanceCommandData>);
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
