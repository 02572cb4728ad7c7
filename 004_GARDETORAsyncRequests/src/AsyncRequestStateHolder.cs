using System.Threading;
using System.Linq;
using System;

namespace GARDETOR.AsyncRequests
{
    public class AsyncRequestStateHolder : IAsyncRequestStateHolder
    {
        private static int _currentMaxRequestId = -1;

        /// <summary>
        /// Идентификатор запроса
        /// </summary>
        private int _id;

        /// <summary>
        /// Преднастройка заполнения запроса
        /// </summary>
        protected AsyncRequestStateHolder(string name = "")
        {
            State = AsyncRequestState.Pending;
            // The assignment writes back the value Interlocked already stored. Ids start at 0 and
            // increase by one per instance.
            _currentMaxRequestId = Interlocked.Increment(ref _currentMaxRequestId);
            _id = _currentMaxRequestId;
            Name = name;
        }

        /// <summary>
        /// Состояние запроса
        /// </summary>
        public AsyncRequestState State { get; protected set; }

        /// <summary>
        /// Результат окончания запроса
        /// </summary>
        public AsyncRequestFinishResult FinishState { get; protected set; }

        /// <summary>
        /// Запрос в состоянии Pending
        /// </summary>
        public bool IsPending => State == AsyncRequestState.Pending;

        /// <summary>
        /// Запрос в состоянии InProgress
        /// </summary>
        public bool InProgress => State == AsyncRequestState.InProgress;

        /// <summary>
        /// Запрос в состоянии Finished
        /// </summary>
        public bool Finished => State == AsyncRequestState.Finished;

        /// <summary>
        /// Запрос окончен и результат его - Resolved
        /// </summary>
        public bool Resolved => FinishState == AsyncRequestFinishResult.Resolved;

        /// <summary>
        /// Запрос окончен и результат его - Failed
        /// </summary>
        public bool Failed => FinishState == AsyncRequestFinishResult.Failed;

        /// <summary>
        /// Запрос окончен и результат его - Canceled
        /// </summary>
        public bool Canceled => FinishState == AsyncRequestFinishResult.Canceled;

        /// <summary>
        /// Идентификатор запроса
        /// </summary>
        public int Id => _id;

        /// <summary>
        /// Назание запроса
        /// </summary>
        public string Name { get; set; }

        #region Private Members

        /// <summary>
        /// Выброс исключения при запрещенной операции в определенном состоянии
        /// </summary>
        /// <param name="allowedState"></param>
        /// <param name="message"></param>
        protected void ThrowExIfStateMismatched(AsyncRequestState allowedState, string message = null)
        {
            // This is a single exact-state check; combined flag values only pass if they equal
            // State.
            if (State == allowedState)
                return;

            var errorMessage = "States mismatch! Current state: {0}, operation is allowed for state: {1}";
            if (!string.IsNullOrEmpty(message))
                errorMessage = $"{errorMessage}; {message}";

            throw new InvalidOperationException(string.Format(errorMessage,
                                                State, allowedState));
        }

        /// <summary>
        /// Выброс исключения при запрещенной операции в определенном состоянии
        /// </summary>
        /// <param name="allowedStates"></param>
        /// <param name="message"></param>
        protected void ThrowExIfStatesMismatched(AsyncRequestState[] allowedStates, string message = null)
        {
            if (allowedStates == null)
                throw new ArgumentNullException("allowedTypes");

            int counts = allowedStates.Length;
            for (int i = 0; i < counts; i++)
            {
                if (State == allowedStates[i])
                    return;
            }

            var errorMessage = "States mismatch! Current state: {0}, operation is allowed for states: {1}";
            if (!string.IsNullOrEmpty(message))
                errorMessage = $"{errorMessage}; {message}";

            var allowedStatesString = string.Join(", "
                             , allowedStates
                                .Select(st => st.ToString())
                                .ToArray());

            throw new InvalidOperationException(string.Format(errorMessage,
                                                State, allowedStatesString));
        }

        #endregion

        public override string ToString()
        {
            return $"Name: {Name}; Id: {_id}; Type: {base.ToString()}";
        }
    }
}
