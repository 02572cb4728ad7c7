// Stand-in for the Unity engine's MonoBehaviour: the engine calls its Awake, OnEnable, Start, Update,
// FixedUpdate, LateUpdate, OnDisable and OnDestroy, and runs its coroutines each frame.
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;

        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            // A name that matches no instance method makes this throw on the null method, where
            // Unity logs an error instead.
            var method = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, routine, null);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(this, null, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null, null);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
