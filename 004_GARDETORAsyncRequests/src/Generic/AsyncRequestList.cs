/*
 * Typed form of the parallel list: each child yields a TResult, and the collected results are
 * exposed as a list of TResult in child creation order.
 */
using System.Collections.Generic;

namespace GARDETOR.AsyncRequests.Generic
{
    /// <summary>
    /// Параллельный запрос - выполняет все запросы паралельно
    /// </summary>
    public class AsyncRequestList<TRequest, TResult> : AsyncRequestList<TRequest>, IAsyncRequest<IList<TResult>> where TRequest : IAsyncRequest<TResult>
    {
        /// <summary>
        /// Данные, переданные в Resolve. Тип без преобразования к object.
        /// </summary>
        public IList<TResult> TypedData => Data as IList<TResult>;

        #region Constructors

        public AsyncRequestList(int capacity = 0) : base(capacity)
        {
        }

        public void Resolve(IList<TResult> data)
        {
            base.Resolve(data);
        }

        public override void Cancel()
        {
            base.Cancel();
            // Runs after base.Cancel and writes the typed collection straight into the model. Data
            // then holds a List of TResult instead of the null that a canceled model carries.
            _model.Data = GetCompleteData();
        }

        /// <summary>
        /// Builds one entry per created child, taking each child's TypedData in creation order. For
        /// example, children resolved with 1, 2 and 3 give the list [1, 2, 3].
        /// </summary>
        protected override object GetCompleteData()
        {
            var data = new List<TResult>();
            for (int i = 0; i < _requests.Requests.Count; i++)
            {
                data.Add(_requests.Requests[i].TypedData);
            }

            return data;
        }

        #endregion
    }
}
