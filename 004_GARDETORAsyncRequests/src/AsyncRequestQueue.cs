namespace GARDETOR.AsyncRequests
{
    /// <summary>
    /// Цепная реакция. Выполняет запросы один за другим. Не использует обработку data в запросах
    /// </summary>
    public class AsyncRequestQueue : CompositeAsyncRequest<IAsyncRequest>
    {
        #region Constructors

        /// <summary>
        /// Создаем цепную реакцию
        /// </summary>
        public AsyncRequestQueue(int capacity = 0) : base(capacity)
        {
            SetMainProcess(StartNextRequest);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Запуск следующего процесса. 
        /// </summary>
        private void StartNextRequest()
        {
            // This guards against being called again after the queue has been resolved, failed or
            // cancelled.
            if (!InProgress || Finished)
                return;

            IAsyncRequest nextRequest = CreateRequest();
            if (nextRequest == null)
            {
                // No further request means the plan is used up, so the queue resolves without
                // data.
                Resolve();
                return;
            }

            AddRequestHandlers(nextRequest);
            nextRequest.Start();
        }

        /// <summary>
        /// Добавление обработчиков состояния для запроса
        /// </summary>
        /// <param name="nextRequest"></param>
        private void AddRequestHandlers(IAsyncRequest nextRequest)
        {
            nextRequest.AddStateChangedHandler(ChildFinished_Handler, AsyncRequestState.Finished);
        }

        /// <summary>
        /// Обработчик события - запрос завершен
        /// </summary>
        private void ChildFinished_Handler(IAsyncRequest request)
        {
            if (request.Failed || request.Canceled)
            {
                // A failed or cancelled child ends the whole queue with that child's model; later
                // requests are never created.
                ApplyModel(request);
                return;
            }

            OnStep(request);
            // Each child starts only after the previous one resolved, which keeps the queue
            // strictly sequential.
            StartNextRequest();
        }

        /// <summary>
        /// Вызов обработчиков шагов цепной реакции для данного запроса. Проверка выполнения всех запросов.
        /// </summary>
        /// <param name="request"></param>
        private void OnStep(IAsyncRequest request)
        {
            LoadedCount++;
            FireStepHandlers(request);
            CheckCompletion(request);
        }

        /// <summary>
        /// Проверка завершения выполнения всех запросов наступило
        /// </summary>
        protected virtual void CheckCompletion(IAsyncRequest request)
        {
            // The queue resolves with the last child's data only when no more requests remain.
            if (CanCreateRequest || !request.Finished)
                return;

            Resolve(request.Data);
        }

        #endregion
    }
}
