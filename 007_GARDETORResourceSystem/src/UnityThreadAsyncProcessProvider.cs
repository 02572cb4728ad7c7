/*
 * Repeatedly runs a supplied action inside a coroutine task started through the Dispatcher.
 * SetProcess stores the action and dispatches the creation and start of a RoutineTask whose loop
 * calls the action and then yields. Pause and Resume forward to that task once it exists. Shutdown
 * stops the task and clears the action, so a dispatch still pending starts nothing.
 */
using GARDETOR.AsyncRequests.ProducerConsumer;
using GARDETOR.Common.Utils;
using GARDETOR.RoutineWork;
using GARDETOR.RoutineWork.Tasks;
using System;
using System.Collections;

namespace GARDETOR.ResourceSystem
{
    public class UnityThreadAsyncProcessProvider : IAsyncProcessProvider
	{
		private RoutineTask _task;

        private Action _userProcess;

        public void Resume()
        {
            if (_task != null)
            {
                _task.Resume();
            }
        }

        public void Pause()
        {
            if (_task != null)
            {
                _task.Pause();
            }
        }

        public void SetProcess(Action processAction)
        {
            _userProcess = processAction;

            // The task is created inside the dispatched callback; the null check there catches a
            // Shutdown that ran before the callback did.
            Dispatcher.Dispatch(() =>
            {
                if (_userProcess == null)
                {
                    return;
                }
                _task = RoutineManager.CreateCoroutineTask(MainProcess());
                    _task.Start();
            });
        }

        /// <summary>
        /// Never ends on its own; it stops only when the task is stopped, yielding once after each
        /// call of the action.
        /// </summary>
        private IEnumerator MainProcess()
        {
            while(true)
            {
                _userProcess();
                yield return true;
            };
        }

        /// <summary>
        /// The task is stopped before the action is cleared, so the loop cannot call a null action.
        /// </summary>
        public void Shutdown()
        {
            if (_task != null)
            {
                _task.Stop();
            }
            _userProcess = null;
        }
    }
}
