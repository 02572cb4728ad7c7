using System;

namespace GARDETOR.AsyncRequests
{
    /// <summary>
    /// Декоратор к запросу. Передает практически любое действие ретранслятору
    /// </summary>
    public class RequestDecorator : AsyncRequest
    {
        #region Constructors

        /// <summary>
        /// Создает декоратор для запроса
        /// </summary>
        public RequestDecorator(string name, IAsyncRequest masterRequest) : base(name)
        {
            if (masterRequest == null)
                throw new ArgumentNullException(nameof(masterRequest));

            SetMaster(masterRequest);
            // Starting the decorator starts the master; the master's state changes then reach the
            // decorator through WorkerStateChanged.
            SetMainProcess(Master.Start);
            // Cancelling the decorator cancels the master through a Finished handler filtered to
            // Canceled.
            SetCancelProcess(CancelProcess);
        }

        /// <summary>
        /// Создает декоратор для запроса
        /// </summary>
        public RequestDecorator(IAsyncRequest masterRequest) : this(string.Empty, masterRequest)
        {
        }

        #endregion

        #region Properties

        public IAsyncRequest Master { get; private set; }
        #endregion

        #region Private Members

        /// <summary>
        /// Добавление обработчиков состояний запроса. 
        /// </summary>
        private void SetMaster(IAsyncRequest master)
        {
            Master = master;
            // Handlers are attached before the model is copied, so changes to the master are not
            // missed.
            AddHandlers();
            // The decorator starts in the master's current state; a finished master is cached
            // until Start because the decorator is still pending.
            ApplyModel(Master);
            ChangeProgress(Master.Progress);
        }

        /// <summary>
        /// Добавление обработчиков к запросу
        /// </summary>
        private void AddHandlers()
        {
            Master.AddProgressValueChangedHandler(HandleWorkerProgress);
            // The All mask subscribes to every state change of the master.
            Master.AddStateChangedHandler(WorkerStateChanged, AsyncRequestState.All);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Вызов явной отмены работника. По-умолчанию - отменяется реальный запрос - как на диске, так и в памяти.
        /// </summary>
        protected virtual void CancelProcess(IAsyncRequest r)
        {
            Master.Cancel();
        }

        /// <summary>
        /// Обработчик события. Вызывается при изменении прогресса работника.
        /// </summary>
        protected virtual void HandleWorkerProgress(IAsyncRequest request)
        {
            ChangeProgress(request.Progress);
        }

        /// <summary>
        /// Обработчик события. Вызывается при смене состояния работника.
        /// </summary>
        protected virtual void WorkerStateChanged(IAsyncRequest request)
        {
            ApplyModel(request);
        }
        #endregion
    }
}
