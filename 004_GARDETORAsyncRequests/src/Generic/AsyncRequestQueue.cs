/*
 * Typed form of the sequential queue. When the last planned child finishes, that child's data
 * becomes this queue's result, provided the child implements IAsyncRequest<TResult>. Otherwise the
 * queue fails with an InvalidOperationException that names the expected type.
 */
using System;

namespace GARDETOR.AsyncRequests.Generic
{
    public class AsyncRequestQueue<TResult> : AsyncRequestQueue, IAsyncRequest<TResult>
    {
        /// <summary>
        /// Данные, переданные в Resolve. Тип без преобразования к object.
        /// Возможно InvalidCastException
        /// </summary>
        public TResult TypedData => (TResult)Data;

        /// <summary>
        /// Создаем запрос-цепную реакцию
        /// </summary>
        public AsyncRequestQueue() : base()
        {
        }

        public void Resolve(TResult data)
        {
            base.Resolve(data);
        }

        protected override void CheckCompletion(IAsyncRequest request)
        {
            // Uses the same guard as the base: it acts only once no planned request is left and
            // the given child has finished.
            if (CanCreateRequest || !request.Finished)
                return;

            var lastRequest = GetLastRequestConverted(request);
            // A null here means the last child could not be converted and Fail has already been
            // called, so no result is set.
            if (lastRequest == null)
                return;

            Resolve(lastRequest.Data);
        }

        #region Private Members

        /// <summary>
        /// The as-cast and the is-check test the same conversion, so the return value is null
        /// exactly when Fail has been called.
        /// </summary>
        private IAsyncRequest<TResult> GetLastRequestConverted(IAsyncRequest request)
        {
            var resultRequest = request as IAsyncRequest<TResult>;
            if (!(request is IAsyncRequest<TResult>))
            {
                var ex = GetLastRequestMismatchException();
                Fail(ex);
            }

            return resultRequest;
        }

        private static InvalidOperationException GetLastRequestMismatchException()
        {
            return new InvalidOperationException($"Last request must be convertible to 'IAsyncRequest<{typeof(TResult)}>'");
        }

        #endregion
    }
}
