using System;

namespace GARDETOR.AsyncRequests.Generic
{
    public class AsyncRequest<T> : AsyncRequest, IAsyncRequest<T> 
    {
        /// <summary>
        /// Данные, переданные в Resolve. Тип без преобразования к object.
        /// </summary>
        public T TypedData => (T)Data;

        /// <summary>
        /// Запрос окончен успешно
        /// </summary>
        public void Resolve(T data)
        {
            base.Resolve(data);
        }

        /// <summary>
        /// Создание типизированного успешно заполненного запроса
        /// </summary>
        public static IAsyncRequest<T> GetResolved(T result)
        {
            var request = new AsyncRequest<T>();
            request.Resolve(result);

            return request;
        }

        /// <summary>
        /// The new modifier hides the base static GetFailed, returning the typed request instead.
        /// </summary>
        public static new IAsyncRequest<T> GetFailed(Exception ex)
        {
            var request = new AsyncRequest<T>();
            request.Fail(ex);

            return request;
        }
    }
}
