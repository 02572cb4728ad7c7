/*
 * Writes and reads SetIosPlayerIdLuasrvCommand as three keyed fields, cmd, playerId and seq, by
 * answering callbacks from Commons. Serialize and Deserialize first bind the thread-static _buffer
 * through Commons.GetBuffer and then hand control to Commons, which calls SerializationCallback or
 * DesrializationCallback. The key held in _buffer tells each callback which field it is on.
 */
using System;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class SetIosPlayerIdLuasrvCommandStreamSerializer : IStreamSerializer
    {
        #region IStreamSerializer implementation
        public Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            // The type match is exact, so a subclass instance is rejected. A null value skips the
            // check and is passed on to Commons.
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }

        /// <summary>
        /// Writes one field per call and leaves that field's name in _buffer.key. An empty key
        /// writes cmd, cmd writes playerId, playerId writes seq, and after seq the call returns
        /// EEnd. Reordering these branches changes the field order in the stream.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            SetIosPlayerIdLuasrvCommand own = (SetIosPlayerIdLuasrvCommand)serializable;
            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                Commons.PutValue(streamComposer, own.cmd);
                return SerializationState.ENext;
            }
            if (!_buffer.IdIsKey)
            {
				throw new System.Exception(string.Format("Unhandled buffer index={0}", _buffer.index));
            }
            var kss = _buffer.key;
            if (kss.IsEqual("cmd"))
            {
                _buffer.key.Set("playerId");
				// A null playerId is skipped, but the key has already advanced, so the next call
				// moves on to seq.
				if (own.playerId == null)
				{
	                return SerializationState.ENext;
				}
                	Commons.PutValue(streamComposer, own.playerId);
                return SerializationState.ENext;
            }
            if (kss.IsEqual("playerId"))
            {
                _buffer.key.Set("seq");
                    Commons.PutValue(streamComposer, own.seq);
                return SerializationState.ENext;
            }
            return SerializationState.EEnd;
        }

        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }

        /// <summary>
        /// Fills an existing object in place, so it needs a non-null object of the exact target
        /// type.
        /// </summary>
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new Exception("Wrong type for Update: " + serializable.GetType());
            }
            if (serializable == null)
            {
                throw new Exception(string.Format("Update<{0}> serializable object is null", _targetType));
            }
            Commons.UpdateContainer(streamParser, this, serializable, false);
        }

        /// <summary>
        /// Called with the key of the field just read. The first call with a null context creates
        /// the command and stores it back through ref, so later fields fill the same object.
        /// </summary>
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
            {
				throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context));
            }
			SetIosPlayerIdLuasrvCommand own;
			if (context == null)
			{
				context = own = new SetIosPlayerIdLuasrvCommand();
			}   
			else
			{
				own = (SetIosPlayerIdLuasrvCommand)context;
			}
            Buffer.KeyString ksv = _buffer.key;			
            if (ksv.IsEqual("cmd"))
            {
                own.cmd = Commons.DeserializeString(streamParser);
                return;
            }
            if (ksv.IsEqual("playerId"))
            {
                own.playerId = Commons.DeserializeString(streamParser);
                return;
            }
            if (ksv.IsEqual("seq"))
            {
                own.seq = Commons.DeserializeInt(streamParser);
                return;
            }
            // An unknown key is logged rather than thrown, and no value is read for it here.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, ksv);
        }
        #endregion
        #region IByName implementation
        private static readonly Type _targetType = typeof(SetIosPlayerIdLuasrvCommand);
        #endregion
        #region Buffer
        /// <summary>
        /// Each thread has its own buffer, which holds only what Commons.GetBuffer assigned through
        /// the ref. The callbacks therefore rely on Serialize or Deserialize having run first on
        /// that thread.
        /// </summary>
        [ThreadStatic]
        private static Buffer _buffer;
        #endregion
    }
}
