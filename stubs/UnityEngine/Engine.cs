// Stand-in for the Unity engine's player loop. The host side only: player/ and the tests call it to
// run frames; game code never does. Each frame runs scheduled work, FixedUpdate, Start, Update, the
// coroutines, LateUpdate, pending Destroy calls and end-of-frame coroutines, in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// The host drives frames through Step, and game-facing types report every change back here
        /// through Register, ComponentAdded, ActivationChanged, EnabledChanged and ScheduleDestroy.
        /// Message methods are found by reflection and cached per type. Coroutines resume per
        /// Phase, according to what they last yielded. Reset clears all of this state between
        /// tests.
        /// </summary>
        private enum Phase
        {
            Fixed,
            Update,
            EndOfFrame
        }

        private static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> StartQueue = new List<MonoBehaviour>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> DestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<Action> Scheduled = new List<Action>();
        private static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();
        private static int _mainThreadId = Thread.CurrentThread.ManagedThreadId;
        private static float _fixedAccumulator;

        /// <summary>The folder behind Application.persistentDataPath.</summary>
        public static string DataPath = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");

        public static bool QuitRequested { get; internal set; }

        internal static bool IsMainThread
        {
            get { return Thread.CurrentThread.ManagedThreadId == _mainThreadId; }
        }

        /// <summary>Runs frames until Application.Quit or the count, at the given step; in real time, it
        /// waits out each frame's remainder.</summary>
        public static int Run(int frames, float deltaTime = 1f / 60f, bool realTime = false)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            int ran = 0;
            while (ran < frames && !QuitRequested)
            {
                Step(deltaTime);
                ran++;
                if (realTime)
                {
                    int wait = (int)(ran * deltaTime * 1000 - clock.ElapsedMilliseconds);
                    if (wait > 0)
                    {
                        Thread.Sleep(wait);
                    }
                }
            }
            return ran;
        }

        public static void Step(float deltaTime = 1f / 60f)
        {
            _mainThreadId = Thread.CurrentThread.ManagedThreadId;
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            RunScheduled();

            _fixedAccumulator += Time.deltaTime;
            int fixedSteps = 0;
            // Unity bounds catch-up with Time.maximumDeltaTime, but this stub caps fixed steps at
            // 8 per frame and keeps the rest in the accumulator. With fixedDeltaTime 0.02 and a
            // 0.5 s frame, 8 of 25 due steps run and 0.34 s carries over.
            while (_fixedAccumulator >= Time.fixedDeltaTime && fixedSteps < 8)
            {
                _fixedAccumulator -= Time.fixedDeltaTime;
                fixedSteps++;
                Time.fixedTime += Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                ResumeCoroutines(Phase.Fixed);
            }

            CallStarts();
            Broadcast("Update");
            ResumeCoroutines(Phase.Update);
            CallStarts();
            Broadcast("LateUpdate");
            ProcessDestroys();
            ResumeCoroutines(Phase.EndOfFrame);
            ProcessDestroys();
        }

        /// <summary>What the player does on exit: OnApplicationQuit, then every object destroyed.</summary>
        public static void Shutdown()
        {
            Broadcast("OnApplicationQuit");
            DestroyAll();
        }

        /// <summary>Back to an empty first scene at time zero (tests).</summary>
        public static void Reset()
        {
            _mainThreadId = Thread.CurrentThread.ManagedThreadId;
            DestroyAll();
            lock (Scheduled)
            {
                Scheduled.Clear();
            }
            Coroutines.Clear();
            StartQueue.Clear();
            DestroyQueue.Clear();
            QuitRequested = false;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.fixedTime = Time.timeSinceLevelLoad = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            _fixedAccumulator = 0f;
            SceneManager.ResetScenes();
            Input.DownFrames.Clear();
            Application.ClearLogCallbacks();
            PlatformStore.Current.Reset();
        }

        /// <summary>Runs an action on the main thread at the start of the next frame.</summary>
        internal static void NextFrame(Action action)
        {
            lock (Scheduled)
            {
                Scheduled.Add(action);
            }
        }

        internal static Scene DontDestroyScene
        {
            get { return SceneManager.DontDestroyScene; }
        }

        internal static GameObject[] LiveObjects()
        {
            return Objects.ToArray();
        }

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
        }

        private static void DestroyAll()
        {
            foreach (var go in Objects.ToArray())
            {
                if (!go.IsDestroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            Objects.Clear();
        }

        private static void RunScheduled()
        {
            Action[] actions;
            lock (Scheduled)
            {
                actions = Scheduled.ToArray();
                Scheduled.Clear();
            }
            foreach (var action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            foreach (var go in Objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var c in go.Components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.IsDestroyed && mb.enabled)
                    {
                        yield return mb;
                    }
                }
            }
        }

        private static void Broadcast(string method)
        {
            foreach (var mb in LiveBehaviours())
            {
                if (mb.Started && mb.isActiveAndEnabled && !mb.IsDestroyed)
                {
                    Call(mb, method);
                }
            }
        }

        private static void CallStarts()
        {
            while (true)
            {
                MonoBehaviour next = null;
                foreach (var mb in StartQueue)
                {
                    if (!mb.IsDestroyed && mb.isActiveAndEnabled && !mb.Started)
                    {
                        next = mb;
                        break;
                    }
                }
                if (next == null)
                {
                    StartQueue.RemoveAll(mb => mb.IsDestroyed || mb.Started);
                    return;
                }
                next.Started = true;
                Call(next, "Start");
            }
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is MonoBehaviour mb)
            {
                StartQueue.Add(mb);
                if (component.gameObject.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.Awoken)
            {
                mb.Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.IsDestroyed)
            {
                Call(mb, "OnEnable");
                if (!mb.Started && !StartQueue.Contains(mb))
                {
                    StartQueue.Add(mb);
                }
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (var c in go.Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.IsDestroyed)
                {
                    if (active)
                    {
                        Wake(mb);
                    }
                    else
                    {
                        if (mb.enabled && mb.Awoken)
                        {
                            Call(mb, "OnDisable");
                        }
                        StopCoroutines(mb, null, null);
                    }
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour, bool enabled)
        {
            if (behaviour is MonoBehaviour mb)
            {
                if (enabled)
                {
                    Wake(mb);
                }
                else if (mb.Awoken)
                {
                    Call(mb, "OnDisable");
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void ProcessDestroys()
        {
            var due = DestroyQueue.FindAll(p => p.Value <= Time.time);
            DestroyQueue.RemoveAll(p => p.Value <= Time.time);
            foreach (var pair in due)
            {
                if (pair.Key)
                {
                    DestroyNow(pair.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    DestroyNow(child.gameObject);
                }
                bool active = go.activeInHierarchy;
                foreach (var c in go.Components.ToArray())
                {
                    DestroyComponent(c, active);
                }
                go.transform.parent?.RemoveChild(go.transform);
                go.IsDestroyed = true;
                Objects.Remove(go);
            }
            else if (obj is Component component)
            {
                DestroyComponent(component, component.gameObject.activeInHierarchy);
                component.gameObject.Components.Remove(component);
            }
            else
            {
                obj.IsDestroyed = true;
            }
        }

        private static void DestroyComponent(Component component, bool active)
        {
            if (component is MonoBehaviour mb && mb.Awoken)
            {
                if (active && mb.enabled)
                {
                    Call(mb, "OnDisable");
                }
                Call(mb, "OnDestroy");
                StopCoroutines(mb, null, null);
            }
            component.IsDestroyed = true;
        }

        internal static void Call(MonoBehaviour target, string methodName)
        {
            var method = FindMethod(target.GetType(), methodName);
            if (method == null)
            {
                return;
            }
            try
            {
                var result = method.Invoke(target, null);
                // Any message method that returns IEnumerator is started as a coroutine here,
                // Update included. Unity accepts this only for some messages such as Start, and
                // reports an error for Update.
                if (result is IEnumerator routine && !target.IsDestroyed)
                {
                    target.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            lock (Methods)
            {
                if (!Methods.TryGetValue(key, out var found))
                {
                    for (var t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    }
                    Methods[key] = found;
                }
                return found;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            Coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, Coroutine which)
        {
            foreach (var co in Coroutines)
            {
                if (co.Owner == (object)owner && ((routine == null && which == null) || co.Routine == routine || co == which))
                {
                    co.Done = true;
                }
            }
        }

        private static void Advance(Coroutine co)
        {
            while (!co.Done)
            {
                var top = co.Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    co.Done = true;
                    Debug.LogException(e);
                    return;
                }
                if (!moved)
                {
                    co.Stack.Pop();
                    if (co.Stack.Count == 0)
                    {
                        co.Done = true;
                    }
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.Stack.Push(nested);
                    continue;
                }
                co.Waiting = current;
                co.WaitingSinceFrame = Time.frameCount;
                if (current is WaitForSeconds wait)
                {
                    co.ResumeAt = Time.time + wait.Seconds;
                }
                return;
            }
        }

        private static bool IsReady(Coroutine co, Phase phase)
        {
            switch (co.Waiting)
            {
                case WaitForEndOfFrame _:
                    return phase == Phase.EndOfFrame;
                case WaitForFixedUpdate _:
                    return phase == Phase.Fixed;
            }
            if (phase != Phase.Update || Time.frameCount <= co.WaitingSinceFrame)
            {
                return false;
            }
            switch (co.Waiting)
            {
                case WaitForSeconds _:
                    return Time.time >= co.ResumeAt;
                case AsyncOperation operation:
                    return operation.isDone;
                case Coroutine other:
                    return other.Done;
                default:
                    return true;
            }
        }

        private static void ResumeCoroutines(Phase phase)
        {
            foreach (var co in Coroutines.ToArray())
            {
                if (co.Done)
                {
                    continue;
                }
                if (co.Owner.IsDestroyed || !co.Owner.gameObject.activeInHierarchy)
                {
                    co.Done = true;
                }
                else if (IsReady(co, phase))
                {
                    Advance(co);
                }
            }
            Coroutines.RemoveAll(co => co.Done);
        }
    }
}
