/*
 * Writes and reads the StreamTransport PingStreamCommand as two keyed values, cmd and seq. On the
 * write side, SerializationCallback checks the key in the thread-static _buffer: it writes cmd
 * when the key is empty, seq after "cmd", and reports NO_BUFFER after that. On the read side,
 * DesrializationCallback assigns the value for each key it recognises. The seq field is accessed
 * through a cast to PrideRen.NetModule.StreamSocket.StreamCommand in both directions.
 */
using System;
using System.Runtime.CompilerServices;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class PingStreamCommandStreamSerializer : IStreamSerializer
    {
        /// <summary>
        /// The exact-type check means only this StreamTransport type is accepted, not a same-named
        /// type from another namespace or a subclass.
        /// </summary>
        private static readonly Type _targetType = typeof(PrideRen.NetModule.StreamTransport.PingStreamCommand);
        /// <summary>
        /// Keeps the progress key separate for each thread.
        /// </summary>
        [ThreadStatic]
        static Buffer _buffer;

        public PingStreamCommandStreamSerializer()
        {
        }

        public Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
                throw new Exception("Wrong type for Serialize: " + serializable.GetType());

            // Loads the thread's buffer before SerializeObject starts calling
            // SerializationCallback, which reads _buffer on every call.
            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }

        /// <summary>
        /// Three calls complete a ping: the first writes cmd, the second writes seq, and the third
        /// returns NO_BUFFER because the key is then "seq".
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            var v = (PrideRen.NetModule.StreamTransport.PingStreamCommand)serializable;

            if (_buffer.key.IsEmpty())
            {
                _buffer.key.Set("cmd");
                Commons.PutValue(streamComposer, v.cmd);
                return SerializationState.BUFFER_FILLED;
            }
            else
            if (!_buffer.IdIsKey)
            {
                throw new Exception($"Unhandled buffer index={_buffer.index}");
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                _buffer.key.Set("seq");
                // The cast makes seq bind to the member declared on StreamSocket.StreamCommand
                // rather than to a same-named member on the derived type.
                Commons.PutValue(streamComposer, ((PrideRen.NetModule.StreamSocket.StreamCommand)v).seq);
                return SerializationState.BUFFER_FILLED;
            }
            return SerializationState.NO_BUFFER;
        }

        public object Deserialize(IStreamParser streamParser)
        {
            Commons.GetBuffer(streamParser, ref _buffer);
            return Commons.DeserializeContainer(streamParser, this, false);
        }

        /// <summary>
        /// Writes into an existing instance, so null is rejected.
        /// </summary>
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
                throw new Exception("Wrong type for Update: " + serializable.GetType());

            if (serializable == null)
                throw new Exception(string.Format("Update<{0}> serializable object is null", _targetType));

            Commons.UpdateContainer(streamParser, this, serializable, false);
        }

        /// <summary>
        /// Called per key. A null context causes a new ping to be created and returned through
        /// context.
        /// </summary>
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
                throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));

            PrideRen.NetModule.StreamTransport.PingStreamCommand v;
            if (context == null)
            {
                context = v = new PrideRen.NetModule.StreamTransport.PingStreamCommand();
            }
            else
            {
                v = (PrideRen.NetModule.StreamTransport.PingStreamCommand)context;
            }

            var key = _buffer.key;
            if (key.IsEqual("cmd"))
            {
                v.cmd = Commons.DeserializeString(streamParser);
                return;
            }
            if (key.IsEqual("seq"))
            {
                ((PrideRen.NetModule.StreamSocket.StreamCommand)v).seq = Commons.DeserializeInt(streamParser);
                return;
            }
            // An unrecognised key is logged, and its value is not read here.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }
}
