/*
 * Converts ShotsStreamCommandShot objects to and from a keyed stream, one field per callback.
 * Serialize and Deserialize first bind the thread-static _buffer through Commons.GetBuffer, then
 * pass this serializer to Commons, which calls SerializationCallback or DesrializationCallback.
 * When writing, the key held in _buffer names the field just written and selects the next one, in
 * the fixed order damage, targetId, weaponItemTplId, bodyPart, count, position. When reading, each
 * callback fills only the field named by the current key, so fields are matched by name rather
 * than by position.
 */
using System;
using UnityEngine;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen {

  public class ShotsStreamCommandShotStreamSerializer : IStreamSerializer {
    /// <summary>
    /// One buffer per thread, shared by every instance of this class on that thread. The callbacks
    /// read it without taking it as a parameter, so they only work after Serialize or Deserialize
    /// has bound it.
    /// </summary>
    [ThreadStatic]
    static Buffer _buffer;
    static readonly Type _targetType = typeof(global::ShotsStreamCommandShot);

    public ShotsStreamCommandShotStreamSerializer() {
    }

    public Type GetTargetType() {
      return _targetType;
    }
    
    public void Serialize(IStreamComposer streamComposer,object serializable) {
      // The check compares exact types, so a subclass of ShotsStreamCommandShot is rejected. A
      // null value skips the check and is passed on to Commons unchanged.
      if(serializable!=null && _targetType!=serializable.GetType())
        throw new Exception("Wrong type for Serialize: "+serializable.GetType());
      // do not need to clear a buffer, because it will be overriden every time
      Commons.GetBuffer(streamComposer,ref _buffer);
      Commons.SerializeObject(streamComposer,this,serializable);
     }
    
    /// <summary>
    /// Each call writes one field and stores that field's name in _buffer.key. For example, when
    /// the key is 'targetId', the call sets the key to 'weaponItemTplId' and writes that field. Six
    /// calls return AddMore; the seventh sees 'position', matches no branch and returns End.
    /// </summary>
    public SerializationState SerializationCallback(IStreamComposer streamComposer,ref object serializable) {
      var __obj=(global::ShotsStreamCommandShot)serializable;
      if(_buffer.key.IsEmpty()) {// it's first iteration
        _buffer.key.Set("damage");
        Commons.PutValue(streamComposer,__obj.damage);
        return SerializationState.AddMore;
      }
      if(!_buffer.IdIsKey)
        throw new Exception(string.Format("Unhandled buffer index={0}",_buffer.index));
      var __key=_buffer.key;
      if(__key.IsEqual("damage")) {
        _buffer.key.Set("targetId");
        Commons.PutValue(streamComposer,__obj.targetId);
        return SerializationState.AddMore;
      }
      if(__key.IsEqual("targetId")) {
        _buffer.key.Set("weaponItemTplId");
        Commons.PutValue(streamComposer,__obj.weaponItemTplId);
        return SerializationState.AddMore;
      }
      if(__key.IsEqual("weaponItemTplId")) {
        _buffer.key.Set("bodyPart");
        Commons.PutValue(streamComposer,__obj.bodyPart);
        return SerializationState.AddMore;
      }
      if(__key.IsEqual("bodyPart")) {
        _buffer.key.Set("count");
        Commons.PutValue(streamComposer,__obj.count);
        return SerializationState.AddMore;
      }
      if(__key.IsEqual("count")) {
        _buffer.key.Set("position");
        // position is a nested value, so it is written through the generic Serialization.Serialize
        // instead of Commons.PutValue.
        Serialization.Serialize(streamComposer,__obj.position);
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
      if(serializable!=null && _targetType!=serializable.GetType())
        throw new Exception("Wrong type for Update: "+serializable.GetType());
      if(serializable==null)// user don't have to manage serializable objects
        throw new Exception(string.Format("Update<{0}> serializable object is null",_targetType));
      Commons.UpdateContainer(streamParser,this,serializable);
    }
    
    /// <summary>
    /// Reads the one value that follows the current key into the matching field. When context is
    /// null the object is created here and handed back through context, so later calls fill the
    /// same instance.
    /// </summary>
    public void DesrializationCallback(IStreamParser streamParser,ref object context) {      
      if(!_buffer.IdIsKey)
        throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key",GetType(),context));
      global::ShotsStreamCommandShot __obj;
      if(context==null) {
        context=__obj=new global::ShotsStreamCommandShot();
      }
      else {
        __obj=(global::ShotsStreamCommandShot)context;
      }
      var __key=_buffer.key;
      if(__key.IsEqual("damage")) {
        __obj.damage=Commons.DeserializeInt(streamParser);
        return;
      }
      if(__key.IsEqual("targetId")) {
        __obj.targetId=Commons.DeserializeInt(streamParser);
        return;
      }
      if(__key.IsEqual("weaponItemTplId")) {
        __obj.weaponItemTplId=Commons.DeserializeInt(streamParser);
        return;
      }
      if(__key.IsEqual("bodyPart")) {
        __obj.bodyPart=Commons.DeserializeInt(streamParser);
        return;
      }
      if(__key.IsEqual("count")) {
        __obj.count=Commons.DeserializeInt(streamParser);
        return;
      }
      if(__key.IsEqual("position")) {
        __obj.position=Serialization.Deserialize<global::StreamSerializationVector3>(streamParser);
        return;
      }
      // An unknown key is only logged: no field is changed and no exception is thrown.
      Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'",_targetType,__key);
    }  
  }
  
}
