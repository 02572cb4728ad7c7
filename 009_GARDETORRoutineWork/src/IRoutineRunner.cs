/*
 * Contract through which RoutineTask starts and stops itself on any runner.
 */
using System.Collections;

namespace GARDETOR.RoutineWork 
{
    public interface IRoutineRunner 
    {
        void StartRoutine(IEnumerator enumerator);
        void StopRoutine(IEnumerator enumerator);
        void StopAll();
    }
}
