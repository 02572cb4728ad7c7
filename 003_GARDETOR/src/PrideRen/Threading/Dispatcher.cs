/*
 * Runs actions in two places: a main queue that the owner drains by calling Update, and a
 * background thread that each instance starts in its constructor and wakes with an AutoResetEvent.
 * Delayed actions sit in a list and are counted down by Unity's frame delta on each Update. They
 * move to the main queue once their time runs out. The thread that constructs an instance counts
 * as main for InvokeOnMainThread, and a shared static instance is exposed through Current.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PrideRen.Threading.Dispatching;

namespace PrideRen.Threading {
    public class Dispatcher : IDisposable, IDispatcher {
        Queue<Action> backgroundTasks_ = new Queue<Action>();
        Thread workerThread_;
        AutoResetEvent hasWorkEvent_;
        /// <summary>
        /// Slow-task limit in milliseconds, read by TrackAndExecuteTask_; TaskExecutionThreshold is
        /// the TimeSpan view of it and is 1000 ms by default.
        /// </summary>
        public double taskThreshold_;
        bool shouldStopBackground_;
        Queue<Action> tasks_ = new Queue<Action>();
        Thread creationThread_;
        List<DelayedAction> delayedTasks_ = new List<DelayedAction>();

        public TimeSpan TaskExecutionThreshold {
            get{
                return TimeSpan.FromMilliseconds(taskThreshold_);
            }
            set{
                taskThreshold_ = value.TotalMilliseconds;
            }
        }
        
        public DebugLevel DebugLevel { get; set; }

        public Dispatcher(){
            DebugLevel = DebugLevel.None;
            TaskExecutionThreshold = TimeSpan.FromMilliseconds(1000);
            creationThread_ = Thread.CurrentThread;
            hasWorkEvent_ = new AutoResetEvent(false);
            workerThread_ = new Thread(BackgroundWork_);
            workerThread_.IsBackground = true;
            workerThread_.Start();
        }

        class DelayedAction {
            public Action action;
            public TimeSpan delay;

            public DelayedAction(Action action, TimeSpan delay) { this.action = action; this.delay = delay; }
        }

        public void Dispose() {
            if (workerThread_ != null && workerThread_.IsAlive) {
                shouldStopBackground_ = true;
                hasWorkEvent_.Set();
                // Blocks until the worker finishes the batch it is running and leaves its loop.
                workerThread_.Join();
                workerThread_ = null;
            }
        }

        public static int counter_ = 0;
        
        /// <summary>
        /// Built when the type is initialised, so its creation thread, and therefore its main
        /// thread, is the one on which that happens.
        /// </summary>
        private static Dispatcher mainThreadDispatcher_ = new Dispatcher();
        
        public static IDispatcher Current{
            get{
                return mainThreadDispatcher_;
            }
        }

        public bool IsCurrentThreadMain {
            get {
                return creationThread_.ManagedThreadId == Thread.CurrentThread.ManagedThreadId;
            }
        }

        /// <summary>
        /// Use this method to post tasks that will never be main-pended, like writing file on the hdd, uploading crash/etc.
        /// </summary>
        public void PostBackgroundTask(Action action) {
            lock (backgroundTasks_){
                backgroundTasks_.Enqueue(action);
            }
            hasWorkEvent_.Set();
        }

        private void BackgroundWork_() {
            // counter_ is shared by all instances, so worker threads are numbered 0, 1, 2 in
            // creation order.
            Thread.CurrentThread.Name = $"Dispatcher background thread {counter_++}";
            Queue<Action> localQueue = new Queue<Action>();
            while(!shouldStopBackground_) {
                hasWorkEvent_.WaitOne();
                // An empty queue after a wake-up, as when Dispose signals, loops back to recheck
                // the stop flag. Otherwise all pending actions move to a local queue, so they run
                // outside the lock and posters never wait on them.
                lock (backgroundTasks_) {
                    if (backgroundTasks_.Count == 0) {
                        continue;
                    }
                    while(backgroundTasks_.Count > 0) {
                        localQueue.Enqueue(backgroundTasks_.Dequeue());
                    }
                }
                while (localQueue.Count > 0) {
                    // A throwing action is logged, and the rest of the batch still runs.
                    try {
                        localQueue.Dequeue().Invoke();
                    } catch (System.Exception ex) {
                        Logger.AddRecord(ex);
                    }
                }
            }
        }

        public void InvokeOnMainThread(Action action) {
            if (IsCurrentThreadMain) {
                action();
            }
            else {
                PostTask(action);
            }
        }

        public void PostTask(Action action) {
            if (Thread.CurrentThread.IsAlive) {
                lock (tasks_) {
                    tasks_.Enqueue(action);
                }
            }
            else {
                Logger.AddRecord("Lock from dead thread, need check", LoggerLevel.ERROR);
            }
        }

        public void PostTask(Action action, TimeSpan delay) {
            // Zero or negative delays skip the delayed list and are queued immediately.
            if (delay <= TimeSpan.Zero) {
                PostTask(action);
                return;
            }
            lock (delayedTasks_) {
                delayedTasks_.Add(new DelayedAction(action, delay));
            }
        }

        public void Update() {
            lock (delayedTasks_) {
                if (delayedTasks_.Count > 0) {
                    TimeSpan deltaTime = TimeSpan.FromMilliseconds(UnityEngine.Time.deltaTime * 1000);
                    // Walks backwards so RemoveAt does not shift unvisited items. Example: a 100
                    // ms delay at 16 ms frames is 4 ms short after six Updates and reaches -12 ms
                    // on the seventh, when it is queued and then run in that same Update.
                    for (int i = delayedTasks_.Count - 1; i >= 0; i--) {
                        var delayedTask = delayedTasks_[i];
                        delayedTask.delay -= deltaTime;
                        if (delayedTask.delay <= TimeSpan.Zero) {
                            lock (tasks_) {
                                tasks_.Enqueue(delayedTask.action);
                            }
                            delayedTasks_.RemoveAt(i);
                        }
                    }
                }
            }
            lock (tasks_){
                // The lock is held for the whole drain, so other threads that post wait until it
                // ends. Actions posted by a running task on this thread re-enter the lock and run
                // in this same loop.
                while(tasks_.Count != 0) {
                    try {
                        if (DebugLevel == DebugLevel.ShowSlowTargets) {
                            TrackAndExecuteTask_();
                        }
                        else {
                            ExecuteTask_();
                        }
                    } catch (System.Exception ex){
                        Logger.AddRecord(ex);
                        Logger.AddRecord(Environment.StackTrace, LoggerLevel.FATAL);
                    }
                }
            }
        }

        private void ExecuteTask_() {
            tasks_.Dequeue()();
        }

        private void TrackAndExecuteTask_() {
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            Action action = tasks_.Dequeue();
            action();
            // The timing check is skipped when the action throws, because the exception leaves the
            // method before it.
            if (stopwatch.ElapsedMilliseconds >= taskThreshold_) {
                Logger.AddRecord(string.Format("[Dispatcher]: Slow task detected - {0} ms:\ntask target - {1}" , stopwatch.ElapsedMilliseconds, action.Target));
            }
        }
    }
}
