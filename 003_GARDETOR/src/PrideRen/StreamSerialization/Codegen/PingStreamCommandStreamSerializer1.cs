/*
 * Handles the StreamLuasrv PingStreamCommand, writing and reading the two keys cmd and seq.
 * Serialize and Deserialize first fetch the thread's buffer through Commons.GetBuffer and then
 * pass this object to the Commons drivers. The drivers call SerializationCallback, which steps the
 * stored key from empty to "cmd" to "seq", or call DesrializationCallback once for each key read.
 * seq is reached through a cast to PrideRen.NetModule.StreamSocket.StreamCommand.
 */
using System;
using System.Runtime.CompilerServices;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    public class PingStreamCommandStreamSerializer1 : IStreamSerializer
    {
        /// <summary>
        /// Compared exactly against the runtime type, so this serializer refuses the
        /// StreamTransport PingStreamCommand even though its fields are handled the same way.
        /// </summary>
        private static readonly Type _targetType = typeof(PrideRen.NetModule.StreamLuasrv.PingStreamCommand);
        /// <summary>
        /// Per-thread buffer: each thread tracks its own position in the key sequence.
        /// </summary>
        [ThreadStatic]
        static Buffer _buffer;

        public PingStreamCommandStreamSerializer1()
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

            Commons.GetBuffer(streamComposer, ref _buffer);
            Commons.SerializeObject(streamComposer, this, serializable);
        }

        /// <summary>
        /// An empty key writes cmd; the key "cmd" writes seq; any other key returns NO_BUFFER and
        /// ends the object.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            var v = (PrideRen.NetModule.StreamLuasrv.PingStreamCommand)serializable;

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
                // Through the cast, seq binds to the member declared on
                // StreamSocket.StreamCommand.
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
        /// Update fills an existing object in place, so a null object is an error.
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
        /// The first key seen with a null context creates the ping; later keys write into that same
        /// instance through context.
        /// </summary>
        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            if (!_buffer.IdIsKey)
                throw new Exception(string.Format("<{0}>DesrializationCallback(context={1}) buffer.Id isn't key", this.GetType(), context));

            PrideRen.NetModule.StreamLuasrv.PingStreamCommand v;
            if (context == null)
            {
                context = v = new PrideRen.NetModule.StreamLuasrv.PingStreamCommand();
            }
            else
            {
                v = (PrideRen.NetModule.StreamLuasrv.PingStreamCommand)context;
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
            // Only logged; the value for an unknown key is not consumed by this method.
            Logs.AddFormat("DesrializationCallback(<{0}>) Unhandled key='{1}'", _targetType, key);
        }
    }
}
