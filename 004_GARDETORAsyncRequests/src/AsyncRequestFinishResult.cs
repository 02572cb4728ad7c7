/*
 * Flag values for how a request ended; Success, SUCCESS and Succeeded alias Resolved, and
 * InAnyCase aliases All.
 */
using System;

namespace GARDETOR.AsyncRequests {
    [Flags]
    public enum AsyncRequestFinishResult {
        None = 0,

        Resolved = 1 << 1,
        Failed = 1 << 2,
        Canceled = 1 << 3,
        All = Resolved | Failed | Canceled,

        Success = Resolved,
        SUCCESS = Resolved,
        Succeeded = Resolved,
        InAnyCase = All
    }
}
