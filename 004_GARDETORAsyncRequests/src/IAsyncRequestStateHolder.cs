/*
 * Read-only view of a request's lifecycle stage and finish result, with one boolean shortcut per
 * stage and outcome.
 */
namespace GARDETOR.AsyncRequests {
    public interface IAsyncRequestStateHolder {
        AsyncRequestState State { get; }

        AsyncRequestFinishResult FinishState { get; }

        bool IsPending { get; }

        bool Resolved { get; }

        bool InProgress { get; }

        bool Failed { get; }

        bool Finished { get; }

        bool Canceled { get; }
    }
}
