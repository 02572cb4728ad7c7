/*
 * Advances each registered routine by one MoveNext per RunRoutines call and drops those that
 * finish. A removal requested mid-pass is deferred to a set and applied after the loop, so the
 * list never shrinks under the loop's index.
 */
using System.Collections;
using System.Collections.Generic;

namespace GARDETOR.RoutineWork
{
    /*This is class, that provides the way to run your coroutines and keep updating them on specific update moment 
     *  */
    public class RoutineRunner
    {
        private List<IEnumerator> _enumerators;
        // this collection collects items for deletion, so we don't get any "collection changed during enumeration error
        private HashSet<IEnumerator> _deleteCandidates;

        private bool _inProcess;
        private bool _stopAll;

        public RoutineRunner()
        {
            _enumerators = new List<IEnumerator>();
            _deleteCandidates = new HashSet<IEnumerator>();
        }

        public void StartRoutine(IEnumerator enumerator)
        {
            if (!_enumerators.Contains(enumerator))
            {
                _enumerators.Add(enumerator);
            }
        }

        public void StopRoutine(IEnumerator enumerator) 
        {
            if (_inProcess)
            {
                _deleteCandidates.Add(enumerator);
            }
            else
            {
                _enumerators.Remove(enumerator);
            }
        }

        public void StopAll()
        {
            _enumerators.Clear();
            _stopAll = true;
        }

        public void RunRoutines()
        {
            _inProcess = true;
            // The loop walks from the end, so routines started during a pass are appended past the
            // starting index and first run on the next pass. With [A,B,C], one pass steps C, then
            // B, then A.
            for (int i = _enumerators.Count - 1; i >= 0; i--)
            {
                // When StopAll runs during a pass the list is already empty, so the loop must stop
                // before indexing it.
                if (_stopAll) 
                {
                    break;
                }

                IEnumerator enumerator = _enumerators[i];

                // A routine already queued for removal is not advanced again.
                if (!_deleteCandidates.Contains(enumerator) && !enumerator.MoveNext()) 
                {
                    StopRoutine(enumerator);
                }
            }

            foreach(var deleteCandidate in _deleteCandidates)
            {
                _enumerators.Remove(deleteCandidate);
            }
            _deleteCandidates.Clear();

            _inProcess = false;
            _stopAll = false;
        }
    }
}
