/*
 * Wraps a System.Timers.Timer that fires after the given number of seconds and can repeat.
 * TimerCompleteExact is dispatched from the timer's own Elapsed callback on every tick.
 * TimerComplete is dispatched once, from the MainUpdate event, after the timer has finished, and
 * that handler then unsubscribes itself.
 */
using System;
using PrideRen.Events;
using PrideRen.EventModelUtils;

namespace PrideRen.Utils
{
    public class Timer
    {

        public delegate void handler();

        public event Action TimerCompleteExact
        {
            add { _timerCompleteExact.Subscribe(value); }
            remove { _timerCompleteExact.Unsubscribe(value); }
        }

        public event Action TimerComplete
        {
            add { _timerComplete.Subscribe(value); }
            remove { _timerComplete.Unsubscribe(value); }
        }

        /// <summary>
        /// Limits ticks when repeat is true; the default -1 repeats until Stop is called, and a
        /// value n finishes on the nth tick.
        /// </summary>
        public int repeatCount = -1;
        public bool repeat = false;
        bool finished = false;
        int repeatTimes = 0;
        private EventDispatcher _timerCompleteExact = new EventDispatcher();
        private EventDispatcher _timerComplete = new EventDispatcher();
        uint time;
        System.Timers.Timer timer;
        
        public Timer(float seconds)
        {
            // Seconds become whole milliseconds, so 1.5 gives 1500; Start raises 0 to a 1 ms
            // interval.
            time = (uint)(seconds * 1000);
            OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(Update);
        }

        void Update()
        {
            if (finished)
            {
                OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(Update);

                if (_timerComplete != null) _timerComplete.Dispatch();
            }
        }

        public void Start()
        {
            timer = new System.Timers.Timer(Math.Max(1u, time));
            timer.Start();
            timer.Elapsed += HandleSystemTimerElapsed;
        }


        public void Stop()
        {
            timer.Enabled = false;
            timer.Close();
        }

        void HandleSystemTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            HandleTimerElapsed();
        }

        void HandleTimerElapsed()
        {
            if (_timerCompleteExact != null) _timerCompleteExact.Dispatch();

            repeatTimes++;
            // A non-repeating timer finishes after its first tick; finished is what lets the
            // MainUpdate handler dispatch TimerComplete.
            if (!repeat)
            {
                finished = true;
                timer.Stop();
                Stop();
            }
            else if (repeatCount >= 0 && repeatTimes >= repeatCount)
            {
                finished = true;
                timer.Stop();
                Stop();
            }
        }
    }
}
