/*
 * Unity component that wraps a RoutineRunner. Subclasses choose the Unity update message that
 * calls RunRoutines, and destroying the component clears every routine.
 */
using System.Collections;
using UnityEngine;

namespace GARDETOR.RoutineWork
{
    public abstract class RoutineRunnerMonoBehaviour : MonoBehaviour, IRoutineRunner
    {
        private RoutineRunner _routineRunner;

        public RoutineRunnerMonoBehaviour()
        {
            _routineRunner = new RoutineRunner();
        }

        public void StartRoutine(IEnumerator enumerator)
        {
            _routineRunner.StartRoutine(enumerator);
        }

        public void StopRoutine(IEnumerator enumerator)
        {
            _routineRunner.StopRoutine(enumerator);
        }

        public void StopAll()
        {
            _routineRunner.StopAll();
        }

        /// <summary>
        /// This is protected so that only the subclass's update message drives the pass.
        /// </summary>
        protected void RunRoutines()
        {
            _routineRunner.RunRoutines();
        }

        void OnDestroy()
        {
            StopAll();
        }
    }
}
