/*
 * Runs the process on one background thread that loops: run the process, wait on the resume event,
 * stop once the shutdown event is set. The resume event is manual-reset, so between Resume and
 * Pause the process runs again and again without blocking. SetProcess starts the thread and so can
 * be called only once, as a thread cannot be started twice. Shutdown clears the process, wakes the
 * wait and joins the thread.
 */
using System;
using System.Threading;

namespace GARDETOR.AsyncRequests.ProducerConsumer {
    public class ThreadAsyncProcessProvider : IAsyncProcessProvider {
        private Thread _consumerThread;
        private EventWaitHandle _resumeEvent;
        private EventWaitHandle _shutdownEvent;

        private Action _userProcess;

        public ThreadAsyncProcessProvider() {
            _shutdownEvent = new ManualResetEvent(false);
            _resumeEvent = new ManualResetEvent(false);
            _consumerThread = new Thread(MainProcess);
            // A background thread does not keep the application alive when its other threads end.
            _consumerThread.IsBackground = true;
        }

        public void Resume() {
            _resumeEvent.Set();
        }

        public void Pause() {
            _resumeEvent.Reset();
        }

        public void Shutdown() {
            // Cleared first so any further pass of the loop finds no process to run.
            _userProcess = null;
            _shutdownEvent.Set();
            // Wakes a loop blocked on resume so it can see the shutdown flag and exit before Join
            // returns.
            _resumeEvent.Set();
            _consumerThread.Join();
            _consumerThread = null;
        }

        public void SetProcess(Action processAction) {
            _userProcess = processAction;
            _consumerThread.Start();
        }

        /// <summary>
        /// The process runs once as soon as the thread starts, before any Resume.
        /// </summary>
        private void MainProcess() {
            do {
                Action process = _userProcess;
                if (process != null) {
                    process();
                }
                _resumeEvent.WaitOne();
            }
            while (!_shutdownEvent.WaitOne(0));
        }
    }
}
