/*
 * Writes and reads SetSocialIdLuasrvCommand as six keyed fields in fixed order: cmd, type,
 * socialId, token, friendIds (a list of strings) and seq. Serialize and Deserialize bind the
 * thread-static _buffer with Commons.GetBuffer. Commons then calls back into SerializationCallback
 * or DesrializationCallback, with the key in _buffer naming the current field. Writing and reading
 * match fields by key name, so the strings in both callbacks have to agree.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class SetSocialIdLuasrvCommandStreamSerializer : IStreamSerializer
    {

		/// <summary>
		/// Static delegates for writing and reading single friendIds entries, created once and
		/// reused by every list call.
		/// </summary>
		private static Action<IStreamComposer, string> friendIds_Serializer = new Action<IStreamComposer, string>(Commons.PutValue);

		private static Func<IStreamParser, string> friendIds_Deserialize = new Func<IStreamParser, string>(Commons.DeserializeString);

        #region IStreamSerializer implementation
        public Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            // Only an exact type match passes; null bypasses this check.
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }

        /// <summary>
        /// Each call writes the field that follows the one named in _buffer.key and records the new
        /// name. For example, with key token it sets friendIds and writes the list. Once seq has
        /// been written, the next call returns EEnd.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            SetSocialIdLuasrvCommand own = (SetSocialIdLuasrvCommand)serializable;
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
                _buffer.key.Set("type");
                    // Unlike playerId in the iOS command, the string fields here are put without a
                    // null check, so a null value goes straight to PutValue.
                    Commons.PutValue(streamComposer, own.type);
                return SerializationState.ENext;
            }
            if (kss.IsEqual("type"))
            {
                _buffer.key.Set("socialId");
                    Commons.PutValue(streamComposer, own.socialId);
                return SerializationState.ENext;
            }
            if (kss.IsEqual("socialId"))
            {
                _buffer.key.Set("token");
                    Commons.PutValue(streamComposer, own.token);
                return SerializationState.ENext;
            }
            if (kss.IsEqual("token"))
            {
                _buffer.key.Set("friendIds");
                    // The cast to IList<string> lets PutList walk the list, and
                    // friendIds_Serializer writes each entry.
                    Commons.PutList(streamComposer, (System.Collections.Generic.IList<System.String>)own.friendIds, friendIds_Serializer);
                return SerializationState.ENext;
            }
            if (kss.IsEqual("friendIds"))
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

        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
            {
				throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context));
            }
			SetSocialIdLuasrvCommand own;
			// The first call with a null context creates the command and writes it back through
			// ref, so the remaining fields land on the same object.
			if (context == null)
			{
				context = own = new SetSocialIdLuasrvCommand();
			}   
			else
			{
				own = (SetSocialIdLuasrvCommand)context;
			}
            Buffer.KeyString ksv = _buffer.key;			
            if (ksv.IsEqual("cmd"))
            {
                own.cmd = Commons.DeserializeString(streamParser);
                return;
            }
            if (ksv.IsEqual("type"))
            {
                own.type = Commons.DeserializeString(streamParser);
                return;
            }
            if (ksv.IsEqual("socialId"))
            {
                own.socialId = Commons.DeserializeString(streamParser);
                return;
            }
            if (ksv.IsEqual("token"))
            {
                own.token = Commons.DeserializeString(streamParser);
                return;
            }
            if (ksv.IsEqual("friendIds"))
            {
                    // Builds a new List<string> from the stream and assigns it, replacing any list
                    // already on own.
                    own.friendIds = Commons.GetList<System.Collections.Generic.List<string>, string>(streamParser, friendIds_Deserialize);
                return;
            }
            if (ksv.IsEqual("seq"))
            {
                own.seq = Commons.DeserializeInt(streamParser);
                return;
            }
            // Unrecognized keys are logged and skipped without an exception.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, ksv);
        }
        #endregion
        #region IByName implementation
        private static readonly Type _targetType = typeof(SetSocialIdLuasrvCommand);
        #endregion
        #region Buffer
        /// <summary>
        /// Each thread has one buffer, shared by all instances of this serializer on that thread.
        /// The callbacks depend on Serialize or Deserialize having set it first.
        /// </summary>
        [ThreadStatic]
        private static Buffer _buffer;
        #endregion
    }
}
