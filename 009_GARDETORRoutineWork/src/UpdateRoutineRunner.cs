/*
 * Steps each registered routine once per Update call.
 */
using UnityEngine;

namespace GARDETOR.RoutineWork
{
    public class UpdateRoutineRunner : RoutineRunnerMonoBehaviour
    {
        void Update()
        {
            RunRoutines();
        }
    }
}
