/*
 * Converts SkipQuestLuasrvCommand objects to and from a keyed stream, one field per callback.
 * Serialize and Deserialize bind the thread-static _buffer through Commons.GetBuffer, then Commons
 * calls back into this class. Fields are written in the order cmd, dailyTaskId, seq, and they are
 * read back by key name.
 */
using System;
using UnityEngine;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen {

  public class SkipQuestLuasrvCommandStreamSerializer : IStreamSerializer {
    /// <summary>
    /// A per-thread buffer shared by all instances of this class. The callbacks read it directly,
    /// so Serialize or Deserialize must bind it first.
    /// </summary>
    [ThreadStatic]
    static Buffer _buffer;
    static readonly Type _targetType = typeof(global::SkipQuestLuasrvCommand);

    public SkipQuestLuasrvCommandStreamSerializer() {
    }

    public Type GetTargetType() {
      return _targetType;
    }
    
    public void Serialize(IStreamComposer streamComposer,object serializable) {
      // The exact-type comparison rejects subclasses. A null value bypasses the check.
      if(serializable!=null && _targetType!=serializable.GetType())
        throw new Exception("Wrong type for Serialize: "+serializable.GetType());
      // do not need to clear a buffer, because it will be overriden every time
      Commons.GetBuffer(streamComposer,ref _buffer);
      Commons.SerializeObject(streamComposer,this,serializable);
     }
    
    /// <summary>
    /// The key in _buffer records the field just written. For example, when the key is
    /// 'dailyTaskId', the call moves it to 'seq' and writes seq. The fourth call finds 'seq',
    /// matches nothing and returns End.
    /// </summary>
    public SerializationState SerializationCallback(IStreamComposer streamComposer,ref object serializable) {
      var __obj=(global::SkipQuestLuasrvCommand)serializable;
      if(_buffer.key.IsEmpty()) {// it's first iteration
        _buffer.key.Set("cmd");
        Commons.PutValue(streamComposer,__obj.cmd);
        return SerializationState.AddMore;
      }
      if(!_buffer.IdIsKey)
        throw new Exception(string.Format("Unhandled buffer index={0}",_buffer.index));
      var __key=_buffer.key;
      if(__key.IsEqual("cmd")) {
        _buffer.key.Set("dailyTaskId");
        Commons.PutValue(streamComposer,__obj.dailyTaskId);
        return SerializationState.AddMore;
      }
      if(__key.IsEqual("dailyTaskId")) {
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
      // Update requires an existing object of exactly this type, which Commons.UpdateContainer
      // then fills in place.
      if(serializable!=null && _targetType!=serializable.GetType())
        throw new Exception("Wrong type for Update: "+serializable.GetType());
      if(serializable==null)// user don't have to manage serializable objects
        throw new Exception(string.Format("Update<{0}> serializable object is null",_targetType));
      Commons.UpdateContainer(streamParser,this,serializable);
    }
    
    public void DesrializationCallback(IStreamParser streamParser,ref object context) {      
      if(!_buffer.IdIsKey)
        throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key",GetType(),context));
      global::SkipQuestLuasrvCommand __obj;
      if(context==null) {
        // The object is created with null as its single constructor argument. Fields that never
        // arrive keep what that constructor sets.
        context=__obj=new global::SkipQuestLuasrvCommand(null);
      }
      else {
        __obj=(global::SkipQuestLuasrvCommand)context;
      }
      var __key=_buffer.key;
      if(__key.IsEqual("cmd")) {
        __obj.cmd=Commons.DeserializeString(streamParser);
        return;
      }
      if(__key.IsEqual("dailyTaskId")) {
        __obj.dailyTaskId=Commons.DeserializeString(streamParser);
        return;
      }
      if(__key.IsEqual("seq")) {
        __obj.seq=Commons.DeserializeInt(streamParser);
        return;
      }
      // A key this class does not know is logged, and no field changes.
      Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'",_targetType,__key);
    }  
  }
  
}
