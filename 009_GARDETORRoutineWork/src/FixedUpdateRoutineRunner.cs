/*
 * Steps each registered routine once per FixedUpdate call, on Unity's physics timing.
 */
using UnityEngine;

namespace GARDETOR.RoutineWork
{
    public class FixedUpdateRoutineRunner : RoutineRunnerMonoBehaviour
    {
        void FixedUpdate()
        {
            RunRoutines();
        }
    }
}
