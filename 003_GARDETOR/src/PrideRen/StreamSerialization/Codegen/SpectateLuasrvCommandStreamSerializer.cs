/*
 * Converts SpectateLuasrvCommand objects to and from a keyed stream, one field per callback, in
 * the order cmd, userId, seq. Serialize and Deserialize bind the thread-static _buffer through
 * Commons.GetBuffer before Commons drives the callbacks. A userId of 0 is not written, so on
 * reading that field keeps the value of a freshly constructed object.
 */
using System;
using UnityEngine;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen {

  public class SpectateLuasrvCommandStreamSerializer : IStreamSerializer {
    /// <summary>
    /// One buffer per thread, shared by every instance of this serializer and bound by Serialize or
    /// Deserialize before use.
    /// </summary>
    [ThreadStatic]
    static Buffer _buffer;
    static readonly Type _targetType = typeof(global::SpectateLuasrvCommand);

    public SpectateLuasrvCommandStreamSerializer() {
    }

    public Type GetTargetType() {
      return _targetType;
    }
    
    public void Serialize(IStreamComposer streamComposer,object serializable) {
      if(serializable!=null && _targetType!=serializable.GetType())
        throw new Exception("Wrong type for Serialize: "+serializable.GetType());
      // do not need to clear a buffer, because it will be overriden every time
      Commons.GetBuffer(streamComposer,ref _buffer);
      Commons.SerializeObject(streamComposer,this,serializable);
     }
    
    /// <summary>
    /// Each call uses _buffer.key to find the field after the one last written. For example, when
    /// the key is 'userId', the call sets it to 'seq' and writes seq. The next call returns End.
    /// </summary>
    public SerializationState SerializationCallback(IStreamComposer streamComposer,ref object serializable) {
      var __obj=(global::SpectateLuasrvCommand)serializable;
      if(_buffer.key.IsEmpty()) {// it's first iteration
        _buffer.key.Set("cmd");
        Commons.PutValue(streamComposer,__obj.cmd);
        return SerializationState.AddMore;
      }
      if(!_buffer.IdIsKey)
        throw new Exception(string.Format("Unhandled buffer index={0}",_buffer.index));
      var __key=_buffer.key;
      if(__key.IsEqual("cmd")) {
        _buffer.key.Set("userId");
        // A userId of 0 advances the key without writing a value. The reader then keeps whatever
        // value the parameterless constructor leaves in userId.
        if(__obj.userId==0)
          return SerializationState.AddMore;
        Commons.PutValue(streamComposer,__obj.userId);
        return SerializationState.AddMore;
      }
      if(__key.IsEqual("userId")) {
        _buffer.key.Set("seq");
        Commons.PutValue(streamComposer,__obj.seq);
        return SerializationState.AddMore;
      }
      return SerializationState.End;
    }
    
    public object Deserialize(IStreamParser streamParser) {
      // because we use static buffers to avoid boxing, we must init it firstly
      Commons.GetBuffer(streamParser,ref _buffer);
      return Commons.DeserializeContainer(streamParser,this);
    }

    public void Update(IStreamParser streamParser,ref object serializable) {
      // Update accepts only an existing object of exactly this type. It is filled in place.
      if(serializable!=null && _targetType!=serializable.GetType())
        throw new Exception("Wrong type for Update: "+serializable.GetType());
      if(serializable==null)// user don't have to manage serializable objects
        throw new Exception(string.Format("Update<{0}> serializable object is null",_targetType));
      Commons.UpdateContainer(streamParser,this,serializable);
    }
    
    public void DesrializationCallback(IStreamParser streamParser,ref object context) {      
      if(!_buffer.IdIsKey)
        throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key",GetType(),context));
      global::SpectateLuasrvCommand __obj;
      if(context==null) {
        // The object is created only on the first value, then passed back through context so later
        // calls reuse it.
        context=__obj=new global::SpectateLuasrvCommand();
      }
      else {
        __obj=(global::SpectateLuasrvCommand)context;
      }
      var __key=_buffer.key;
      if(__key.IsEqual("cmd")) {
        __obj.cmd=Commons.DeserializeString(streamParser);
        return;
      }
      if(__key.IsEqual("userId")) {
        __obj.userId=Commons.DeserializeInt(streamParser);
        return;
      }
      if(__key.IsEqual("seq")) {
        __obj.seq=Commons.DeserializeInt(streamParser);
        return;
      }
      // An unknown key is only logged, and the object is unchanged.
      Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'",_targetType,__key);
    }  
  }
  
}
