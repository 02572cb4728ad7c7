namespace PrideRen.NetModule.StreamSocket
{
    /// <summary>
    /// A message sent over a stream socket: the command name and the sequence number that pairs a
    /// reply with its request.
    /// </summary>
    public class StreamCommand
    {
        public string cmd;
        public int seq;

        public StreamCommand(string cmd)
        {
            this.cmd = cmd;
        }
    }
}
