/*
 * Flag values for a request's lifecycle stage; All combines the three, NotStarted aliases Pending
 * and Resolved aliases Finished.
 */
using System;

namespace GARDETOR.AsyncRequests {
    [Flags]
    public enum AsyncRequestState {
        None = 0,

        Pending = 1 << 0,
        InProgress = 1 << 1,
        Finished = 1 << 2,
        All = Pending | InProgress | Finished,

        NotStarted = Pending,
        Resolved = Finished
    }
}
