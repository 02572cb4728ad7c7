// Stand-in for UFPS's vp_Timer: callbacks run after a delay, and again at an interval, on the
// engine's frames by game time. A Handle names one timer: it cancels it, and giving it to a new
// timer replaces the old one. Timers whose handle has CancelOnLoad set end when a scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class vp_Timer : MonoBehaviour
{
    private static vp_Timer _runner;

    private readonly List<Timer> _timers = new List<Timer>();

    public class Handle
    {
        internal Timer Timer;

        public bool CancelOnLoad = true;

        public void Cancel()
        {
            Timer = null;
        }
    }

    internal class Timer
    {
        public Action Callback;
        public Handle Handle;
        public float DueTime;
        public float Interval;
        public int Remaining;
    }

    public static void In(float delay, Action callback, Handle timerHandle = null)
    {
        In(delay, callback, 1, 0f, timerHandle);
    }

    /// <summary>
    /// Runs the callback after the delay, then every interval until it has run iterations times
    /// (at least once).
    /// </summary>
    public static void In(float delay, Action callback, int iterations, float interval, Handle timerHandle = null)
    {
        if (_runner == null)
        {
            var host = new GameObject("vp_Timer");
            DontDestroyOnLoad(host);
            _runner = host.AddComponent<vp_Timer>();
        }
        var timer = new Timer
        {
            Callback = callback,
            Handle = timerHandle ?? new Handle(),
            DueTime = Time.time + delay,
            Interval = interval,
            Remaining = Math.Max(1, iterations),
        };
        timer.Handle.Timer = timer;
        _runner._timers.Add(timer);
    }

    private void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void Update()
    {
        foreach (Timer timer in _timers.ToArray())
        {
            if (timer.Handle.Timer != timer)
            {
                _timers.Remove(timer);
                continue;
            }
            if (Time.time < timer.DueTime)
            {
                continue;
            }
            if (--timer.Remaining == 0)
            {
                _timers.Remove(timer);
                timer.Handle.Timer = null;
            }
            timer.DueTime += timer.Interval;
            timer.Callback();
        }
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        foreach (Timer timer in _timers)
        {
            if (timer.Handle.CancelOnLoad && mode == LoadSceneMode.Single)
            {
                timer.Handle.Cancel();
            }
        }
    }
}
