/*
 * Converts ShotsStreamCommand objects to and from a keyed stream, one field per callback.
 * Serialize and Deserialize bind the thread-static _buffer through Commons.GetBuffer before
 * Commons starts calling back into this class. When writing, the key in _buffer remembers the last
 * field written, which gives the fixed order cmd, memberId, shots, seq. When reading, the current
 * key alone decides which field receives the next value.
 */
using System;
using UnityEngine;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen {

  public class ShotsStreamCommandStreamSerializer : IStreamSerializer {
    /// <summary>
    /// A per-thread buffer shared by all instances of this class on the same thread. The callbacks
    /// rely on Serialize or Deserialize having bound it first.
    /// </summary>
    [ThreadStatic]
    static Buffer _buffer;
    static readonly Type _targetType = typeof(global::ShotsStreamCommand);

    public ShotsStreamCommandStreamSerializer() {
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
    /// Works as a small state machine on _buffer.key. For example, when the key is 'memberId', the
    /// call advances it to 'shots' and writes the list. After seq is written, the fifth call
    /// matches no branch and returns End.
    /// </summary>
    public SerializationState SerializationCallback(IStreamComposer streamComposer,ref object serializable) {
      var __obj=(global::ShotsStreamCommand)serializable;
      if(_buffer.key.IsEmpty()) {// it's first iteration
        _buffer.key.Set("cmd");
        Commons.PutValue(streamComposer,__obj.cmd);
        return SerializationState.AddMore;
      }
      if(!_buffer.IdIsKey)
        throw new Exception(string.Format("Unhandled buffer index={0}",_buffer.index));
      var __key=_buffer.key;
      if(__key.IsEqual("cmd")) {
        _buffer.key.Set("memberId");
        Commons.PutValue(streamComposer,__obj.memberId);
        return SerializationState.AddMore;
      }
      if(__key.IsEqual("memberId")) {
        _buffer.key.Set("shots");
        // Each element of shots is written by the Serialization.Serialize<ShotsStreamCommandShot>
        // delegate that is passed to Commons.PutList.
        Commons.PutList<global::ShotsStreamCommandShot>(streamComposer,__obj.shots,Serialization.Serialize<global::ShotsStreamCommandShot>);
        return SerializationState.AddMore;
      }
      if(__key.IsEqual("shots")) {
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

    /// <summary>
    /// Update fills an object that already exists instead of creating one, so null is refused. The
    /// exact-type check rejects subclasses.
    /// </summary>
    public void Update(IStreamParser streamParser,ref object serializable) {
      if(serializable!=null && _targetType!=serializable.GetType())
        throw new Exception("Wrong type for Update: "+serializable.GetType());
      if(serializable==null)// user don't have to manage serializable objects
        throw new Exception(string.Format("Update<{0}> serializable object is null",_targetType));
      Commons.UpdateContainer(streamParser,this,serializable);
    }
    
    public void DesrializationCallback(IStreamParser streamParser,ref object context) {      
      if(!_buffer.IdIsKey)
        throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key",GetType(),context));
      global::ShotsStreamCommand __obj;
      if(context==null) {
        context=__obj=new global::ShotsStreamCommand();
      }
      else {
        __obj=(global::ShotsStreamCommand)context;
      }
      var __key=_buffer.key;
      if(__key.IsEqual("cmd")) {
        __obj.cmd=Commons.DeserializeString(streamParser);
        return;
      }
      if(__key.IsEqual("memberId")) {
        __obj.memberId=Commons.DeserializeInt(streamParser);
        return;
      }
      if(__key.IsEqual("shots")) {
        // The shots field is replaced by whatever GetList returns, also during Update. Elements
        // are not merged into a list that is already there.
        __obj.shots=Commons.GetList<System.Collections.Generic.List<global::ShotsStreamCommandShot>,global::ShotsStreamCommandShot>(streamParser,Serialization.Deserialize<global::ShotsStreamCommandShot>);
        return;
      }
      if(__key.IsEqual("seq")) {
        __obj.seq=Commons.DeserializeInt(streamParser);
        return;
      }
      // An unrecognised key is only logged, and the object is left as it was.
      Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'",_targetType,__key);
    }  
  }
  
}
