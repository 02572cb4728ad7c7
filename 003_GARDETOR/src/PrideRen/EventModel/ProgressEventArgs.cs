/*
 * Carries one float progress value in an EventArgs; the value can only be set through the
 * constructor.
 */
using System;

namespace PrideRen.EventModel
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(float progress)
        {
            this.progress = progress;
        }

        public float progress
        {
            get;
            private set;
        }
    }
}
