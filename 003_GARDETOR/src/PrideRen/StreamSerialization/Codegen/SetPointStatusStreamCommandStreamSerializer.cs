/*
 * Writes and reads SetPointStatusStreamCommand as the keyed fields cmd, points and seq, where
 * points is a list of ints. Serialize or Deserialize binds the thread-static _buffer through
 * Commons.GetBuffer and hands off to Commons. Commons then drives the callbacks below one field at
 * a time, using the key stored in _buffer.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class SetPointStatusStreamCommandStreamSerializer : IStreamSerializer
    {

		/// <summary>
		/// Cached per-element writer and reader for the points list, so every list call reuses the
		/// same delegates instead of allocating new ones.
		/// </summary>
		private static Action<IStreamComposer, int> points_Serializer = new Action<IStreamComposer, int>(Commons.PutValue);

		private static Func<IStreamParser, int> points_Deserialize = new Func<IStreamParser, int>(Commons.DeserializeInt);

        #region IStreamSerializer implementation
        public Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }

        /// <summary>
        /// Each call is one step driven by the key: an empty key writes cmd, cmd writes points,
        /// points writes seq, and seq ends with EEnd.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            SetPointStatusStreamCommand own = (SetPointStatusStreamCommand)serializable;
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
                _buffer.key.Set("points");
                    // The list is handed to PutList as IList<int>, and points_Serializer writes
                    // each element.
                    Commons.PutList(streamComposer, (System.Collections.Generic.IList<System.Int32>)own.points, points_Serializer);
                return SerializationState.ENext;
            }
            if (kss.IsEqual("points"))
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
        /// The type check runs first and the null check second, so both a wrong type and a null
        /// object end in an exception before UpdateContainer is reached.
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

        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
            {
				throw new System.Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", GetType(), context));
            }
			SetPointStatusStreamCommand own;
			// A null context means a fresh command is created and returned through ref, so the
			// following fields are set on it.
			if (context == null)
			{
				context = own = new SetPointStatusStreamCommand();
			}   
			else
			{
				own = (SetPointStatusStreamCommand)context;
			}
            Buffer.KeyString ksv = _buffer.key;			
            if (ksv.IsEqual("cmd"))
            {
                own.cmd = Commons.DeserializeString(streamParser);
                return;
            }
            if (ksv.IsEqual("points"))
            {
                    // GetList builds a new List<int> from the stream, reading each element with
                    // points_Deserialize. It replaces whatever list own.points held, so during
                    // Update the earlier entries are not kept.
                    own.points = Commons.GetList<System.Collections.Generic.List<int>, int>(streamParser, points_Deserialize);
                return;
            }
            if (ksv.IsEqual("seq"))
            {
                own.seq = Commons.DeserializeInt(streamParser);
                return;
            }
            // Unknown keys are only logged; nothing is read for them here.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, ksv);
        }
        #endregion
        #region IByName implementation
        private static readonly Type _targetType = typeof(SetPointStatusStreamCommand);
        #endregion
        #region Buffer
        [ThreadStatic]
        private static Buffer _buffer;
        #endregion
    }
}
