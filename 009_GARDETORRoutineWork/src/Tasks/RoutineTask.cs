/*
 * Wraps an IEnumerator so a runner can drive it while the caller pauses, resumes or stops it. The
 * runner treats it as finished when MoveNext returns false, which happens once Stop is called or
 * the wrapped routine ends.
 */
using System.Collections;

namespace GARDETOR.RoutineWork.Tasks
{
    public class RoutineTask : IEnumerator
    {
        IRoutineRunner _runner;
        IEnumerator _enumerator;
        bool _stopped;
        bool _paused;

        public bool IsRunnung { get { return true; } }
        public object Current { get { return _enumerator.Current; } }

        public RoutineTask(IEnumerator enumerator, IRoutineRunner runner) 
        {
            _enumerator = enumerator;
            _runner = runner;
        }

        public bool MoveNext() 
        {
            if (_stopped)
            {
                return false;
            }

            // While paused it returns true without advancing, so the runner keeps it registered
            // but the wrapped routine does not move.
            return _paused || _enumerator.MoveNext();
        }

        public void Reset()
        {
            _enumerator.Reset();
        }

        public void Pause() 
        {
            _paused = true;
        }

        public void Resume() 
        {
            _paused = false;
        }

        public void Start() 
        {
            _runner.StartRoutine(this);
            // Clearing the stopped flag lets a task that was stopped earlier be started again.
            _stopped = false;
        }

        public void Stop() 
        {
            _runner.StopRoutine(this);
            _stopped = true;
        }
    }

}
