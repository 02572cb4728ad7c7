using System;
using PrideRen.StreamSerialization.TreeNodeContainer;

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

        /// <summary>
        /// Sends the command to the game server. On the main thread, onSuccess gets the answer or
        /// onFail the error text, then onComplete runs; logAnswer writes the answer to the log.
        /// </summary>
        public void PrepareAndSend(Action<TreeNode> onSuccess = null, Action<string> onFail = null, Action onComplete = null, bool logAnswer = false)
        {
            StreamLuasrv.StreamLuasrv.Get.Send(this, answer =>
            {
                if (logAnswer)
                {
                    Logs.Add("Answer to " + cmd, answer);
                }
                onSuccess?.Invoke(answer);
                onComplete?.Invoke();
            }, error =>
            {
                Logs.Add(cmd + " failed: " + error, LoggerLevel.WARNING);
                onFail?.Invoke(error);
                onComplete?.Invoke();
            });
        }
    }
}
