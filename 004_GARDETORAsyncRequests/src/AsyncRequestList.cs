using GARDETOR.AsyncRequests.Exceptions;
using System;
using System.Collections.Generic;

namespace GARDETOR.AsyncRequests
{
    /// <summary>
    /// Параллельный запрос - выполняет все запросы параллельно
    /// </summary>
    public class AsyncRequestList<TRequest> : CompositeAsyncRequest<TRequest> where TRequest : IAsyncRequest
    {
        #region Properties

        /// <summary>
        /// Ошибка запроса. При появлении ошибки в одном из запросов - немедленно завершает весь запрос.
        /// <para>По-умолчанию false</para>
        /// <para>Устанавливается в состоянии <see cref="AsyncRequestState.Pending"/></para>
        /// </summary>
        public bool FailOnAnyError { get; set; }

        /// <summary>
        /// Ошибки процесса выполнения всех запросов
        /// </summary>
        public List<Exception> ProcessExceptions { get; private set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Создаем параллельный запрос
        /// </summary>
        /// <param name="capacity"></param>
        public AsyncRequestList(int capacity = 0) : base(capacity)
        {
            ProcessExceptions = new List<Exception>();
            
            // The main process is set in the constructor, so callers cannot set their own;
            // SetMainProcess would throw.
            SetMainProcess(StartMainProcess);
        }

        #endregion

        #region Methods

        public override void AddRequest(TRequest request)
        {
            base.AddRequest(request);
            // A request added while running is started immediately; before Start it waits for
            // StartMainProcess.
            if (InProgress)
                StartNext();
        }

        public override void AddRequest(Func<TRequest> requestCreator)
        {
            base.AddRequest(requestCreator);
            if (InProgress)
                StartNext();
        }

        /// <param name="requestCreator"></param>
        public override void AddRequest(Func<TRequest, TRequest> requestCreator)
        {
            base.AddRequest(requestCreator);
            if (InProgress)
                StartNext();
        }

        public void Cancel(Func<TRequest, bool> comparison)
        {
            CancelWithComparison(comparison);
        }

        #region Private Members

        /// <summary>
        /// Запуск основного параллельного процесса. Запускает все запросы.
        /// </summary>
        private void StartMainProcess()
        {
            // The counter starts from zero on each start, so children finished before the start
            // are counted again.
            LoadedCount = 0;
            while (CanCreateRequest)
            {
                StartNext();
            }

            // With no children planned, 0 equals 0 and the list resolves at once with an empty
            // data list.
            CheckCompletion();
        }

        /// <summary>
        /// Запуск выполнения следующего запроса из списка
        /// </summary>
        /// <returns></returns>
        private TRequest StartNext()
        {
            TRequest request = CreateRequest();
            if (request.Finished)
            {
                // An already finished child is counted right away, because it will never fire its
                // Finished handler.
                HandleChildFinished(request);
            }
            else
            {
                request.AddStateChangedHandler(HandleChildFinished, AsyncRequestState.Finished);
                request.Start();
            }

            return request;
        }

        /// <summary>
        /// Обработка события - дочерний запрос завершен - успешно или нет
        /// </summary>
        private void HandleChildFinished(IAsyncRequest request)
        {
            if (request.Failed)
            {
                ProcessExceptions.Add(request.Error);
                // With FailOnAnyError, the remaining children are cancelled before the list fails;
                // otherwise failed children still count toward completion.
                if (FailOnAnyError)
                {
                    _requests.Cancel();
                    Fail(request.Error);
                    return;
                }
            }

            TRequest request2 = (TRequest)request;
            LoadedCount++;
            FireStepHandlers(request2);
            CheckCompletion();
            ForTest();
        }

        protected virtual void ForTest()
        {
        }
        

        /// <summary>
        /// Обработка данных всех запросов
        /// </summary>
        protected virtual object GetCompleteData()
        {
            var data = new List<object>();
            for (int i = 0; i < _requests.Requests.Count; i++)
            {
                // Data is taken in creation order, not finish order, so item i belongs to the i-th
                // started child.
                data.Add(_requests.Requests[i].Data);
            }

            return data;
        }

        /// <summary>
        /// Проверка - окончено ли выполнение всех запросов
        /// </summary>
        private void CheckCompletion()
        {
            if (LoadedCount == TotalRequestsInPlanCount)
                Resolve(GetCompleteData());
        }

        #endregion

        #endregion
    }
}
