/*
 * Hands routines to Unity's coroutine scheduler on this component and stops them all when the
 * component is destroyed.
 */
using System.Collections;
using UnityEngine;

namespace GARDETOR.RoutineWork 
{
    public class CoroutineRunner : MonoBehaviour, IRoutineRunner
    {
        public void StartRoutine(IEnumerator enumerator)
        {
            // Unity's equality reports a destroyed component as null, so calls that arrive after
            // destruction are ignored.
            if (this != null)
            {
                StartCoroutine(enumerator);
            }
        }

        public void StopRoutine(IEnumerator enumerator)
        {
            if (this != null)
            {
                StopCoroutine(enumerator);
            }
        }

        public void StopAll()
        {
            StopAllCoroutines();
        }

        void OnDestroy() 
        {
            StopAll();
        }
    }
}
