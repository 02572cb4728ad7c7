/*
 * Static entry point that wraps an IEnumerator in a RoutineTask bound to one of four shared
 * runners: Unity's coroutine scheduler, or one stepped in Update, FixedUpdate or LateUpdate. The
 * factories are built once in the static constructor, and each finds or creates its runner on
 * first use. Create methods return an unstarted task, and RunIn methods start it at once.
 */
using GARDETOR.RoutineWork.Tasks;
using GARDETOR.RoutineWork.Tasks.Factories;
using System;
using System.Collections;
using UnityEngine;

namespace GARDETOR.RoutineWork
{
    /* This class is static in order to provide easy and clear way to use RoutineTask. 
     */
    public static class RoutineManager
    {
        private static readonly CoroutineTaskFactory CoroutineTaskFactory;
        private static readonly UpdateTaskFactory UpdateTaskFactory;
        private static readonly FixedUpdateTaskFactory FixedUpdateTaskFactory;
        private static readonly LateUpdateTaskFactory LateUpdateTaskFactory;


        static RoutineManager()
        {
            CoroutineTaskFactory = new CoroutineTaskFactory();
            UpdateTaskFactory = new UpdateTaskFactory();
            FixedUpdateTaskFactory = new FixedUpdateTaskFactory();
            LateUpdateTaskFactory = new LateUpdateTaskFactory();
        }

        public static RoutineTask CreateUpdateTask(IEnumerator enumerator)
        {
            return UpdateTaskFactory.CreateTask(enumerator);
        }

        public static RoutineTask CreateFixedUpdateTask(IEnumerator enumerator)
        {
            return FixedUpdateTaskFactory.CreateTask(enumerator);
        }

        public static RoutineTask CreateLateUpdateTask(IEnumerator enumerator)
        {
            return LateUpdateTaskFactory.CreateTask(enumerator);
        }

        public static RoutineTask CreateCoroutineTask(IEnumerator enumerator)
        {
            return CoroutineTaskFactory.CreateTask(enumerator);
        }

        public static RoutineTask CreateCoroutineTask(AsyncOperation operation, Action callback)
        {
            return CoroutineTaskFactory.CreateTask(AsyncOperationToEnumerable(operation, callback));
        }

        /// <summary>
        /// Wraps the operation as a routine: yielding it makes Unity's scheduler wait for
        /// completion, and then callback runs if it is not null. Only the coroutine runner honours
        /// this wait, because the update runners call MoveNext and ignore the yielded value.
        /// </summary>
        static IEnumerator AsyncOperationToEnumerable(AsyncOperation operation, Action callback)
        {
            yield return operation;

            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// No task is returned, so a routine started this way cannot be paused or stopped on its
        /// own through RoutineTask.
        /// </summary>
        public static void RunInUpdate(IEnumerator enumerator) 
        {
            CreateUpdateTask(enumerator).Start();
        }

        public static void RunInFixedUpdate(IEnumerator enumerator)
        {
            CreateFixedUpdateTask(enumerator).Start();
        }

        public static void RunInLateUpdate(IEnumerator enumerator)
        {
            CreateLateUpdateTask(enumerator).Start();
        }

        public static void RunInCoroutine(IEnumerator enumerator)
        {
            CreateCoroutineTask(enumerator).Start();
        }
    }
}
