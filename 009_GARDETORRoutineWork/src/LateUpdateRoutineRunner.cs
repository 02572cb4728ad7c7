/*
 * Steps each registered routine once per LateUpdate, after the Update calls have run.
 */
using UnityEngine;

namespace GARDETOR.RoutineWork
{
    public class LateUpdateRoutineRunner : RoutineRunnerMonoBehaviour
    {
        void LateUpdate()
        {
            RunRoutines();
        }
    }
}
