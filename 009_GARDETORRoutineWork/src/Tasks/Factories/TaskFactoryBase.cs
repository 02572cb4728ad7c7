/*
 * Lazily resolves one runner component of type T and binds new tasks to it. The runner is first
 * looked up by object name in the scene, so an existing host is reused instead of duplicated.
 */
using System.Collections;
using UnityEngine;

namespace GARDETOR.RoutineWork.Tasks.Factories
{
    public abstract class TaskFactoryBase<T> where T : MonoBehaviour, IRoutineRunner
    {
        private T _routineRunner;

        protected abstract string GetObjectName();

        public T RoutineRunner 
        {
            get 
            {
                if (_routineRunner == null) 
                {
                    // The name must be unique to each runner type, since Find matches objects by
                    // name alone.
                    var resultGameObject = GameObject.Find(GetObjectName());

                    if (resultGameObject == null)
                    {
                        resultGameObject = new GameObject(GetObjectName());
                    
                        _routineRunner = resultGameObject.AddComponent<T>();
                        if (Application.isPlaying)
                        {
                            // The host is kept across scene loads so running routines survive a
                            // scene change, and DontDestroyOnLoad is only called in play mode.
                            GameObject.DontDestroyOnLoad(resultGameObject);
                        }
                    }
                    else
                    {
                        _routineRunner = resultGameObject.GetComponent<T>();
                    }
                }
                return _routineRunner;
            }
        }

        public RoutineTask CreateTask(IEnumerator enumerator) 
        {
            return new RoutineTask(enumerator, RoutineRunner);
        }
    }
}
