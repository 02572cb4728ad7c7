using System;

namespace PrideRen.Threading.Dispatching
{
    /// <summary>
    /// Runs work on the main thread (at the next Update) or on a background thread.
    /// </summary>
    public interface IDispatcher
    {
        void PostTask(Action action);

        /// <summary>
        /// Runs the action at the first Update after the delay has passed in frame time.
        /// </summary>
        void PostTask(Action action, TimeSpan delay);

        void PostBackgroundTask(Action action);

        /// <summary>
        /// Runs at once on the main thread, else at the next Update.
        /// </summary>
        void InvokeOnMainThread(Action action);

        /// <summary>
        /// Runs the main-thread tasks that are due; called once a frame on the main thread.
        /// </summary>
        void Update();
    }
}
