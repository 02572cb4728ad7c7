using GARDETOR.AsyncRequests.ActionChains;
using System;
using System.Linq;

namespace GARDETOR.AsyncRequests
{
    /// <summary>
    /// Составной - коллекция других запросов
    /// </summary>
    public abstract class CompositeAsyncRequest<TRequest> : AsyncRequest where TRequest : IAsyncRequest
    {
        #region Variables

        /// <summary>
        /// Обработчики отдельных запросов
        /// </summary>
        protected RequestsQueueHolder<TRequest> _requests;

        /// <summary>
        /// Сохраненный прогресс уже выполненных запросов. Обнуляется при вызове <see cref="CompositeAsyncRequest{TRequest}.Cancel"/>
        /// </summary>
        private float _requestProgress;

        /// <summary>
        /// Обработчики отдельных запросов
        /// </summary>
        private SafeEvent<TRequest> _stepActions;

        #endregion

        #region Properties

        /// <summary>
        /// Количество загруженных запросов
        /// </summary>
        public int LoadedCount { get; protected set; }

        /// <summary>
        /// Есть ли еще запросы - новые или невыполненные
        /// </summary>
        protected bool IsEmptyCreators => _requests.TotalCount == 0;

        /// <summary>
        /// Можно ли создать новый запрос
        /// </summary>
        protected bool CanCreateRequest => _requests.CanCreateRequest;

        /// <summary>
        /// Сколько всего запросов запланировано
        /// </summary> 
        protected int TotalRequestsInPlanCount => _requests.TotalCount;
        #endregion

        #region Constructors

        /// <summary>
        /// Инициализация. Пустой запрос - не выполнит никакого полезного действия. При выполнении метода <see cref="Start"/> будет сразу закончен - <see cref="AsyncRequest.Resolve()"/>
        /// </summary>
        protected CompositeAsyncRequest(int capacity = 0)
        {
            // A null creator is never stored; CreateRequest returns default when the plan is
            // exhausted, which the queue treats as done.
            _requests = new RequestsQueueHolder<TRequest>(capacity);
        }

        #endregion

        #region Protected Menbers

        #region Methods

        protected override void ClearHandlers()
        {
            base.ClearHandlers();
            _stepActions?.Clear();
        }

        #endregion

        #endregion

        #region Public Members

        #region Methods

        /// <summary>
        /// Cancel вызывается для незавершенных запросов при явном вызове метода.
        /// </summary>
        public override void Cancel()
        {
            // The base Cancel is a no-op once finished, but the children are still cancelled and
            // the counter reset.
            base.Cancel();
            LoadedCount = 0;
            _requests.Cancel();
        }

        /// <summary>
        /// Обработчик выполненных запросов
        /// </summary>
        public void AddStepHandler(Action<TRequest> stepAction)
        {
            if (_stepActions == null)
                _stepActions = new SafeEvent<TRequest>(AddUnhandledException);

            _stepActions.AddAction(stepAction);
            // Adding a handler also recalculates progress, although the plan did not change.
            CalculateProgressWhenRequestAdded();
        }

        /// <summary>
        /// Добавление законченного запроса. ВНИМАНИЕ!!! Невозможно гарантировать корректную работу прогресса!
        /// </summary>
        public virtual void AddRequest(TRequest request)
        {
            _requests.AddRequest(request);
            CalculateProgressWhenRequestAdded();
        }

        /// <summary>
        /// Добавление запроса в список отложенных
        /// </summary>
        public virtual void AddRequest(Func<TRequest> requestCreator)
        {
            _requests.AddRequest(requestCreator);
            CalculateProgressWhenRequestAdded();
        }

        /// <summary>
        /// Добавление запроса в список отложенных
        /// </summary>
        public virtual void AddRequest(Func<TRequest, TRequest> requestCreator)
        {
            _requests.AddRequest(requestCreator);
            CalculateProgressWhenRequestAdded();
        }

        /// <summary>
        /// Обработка события - очередной запрос полностью загружен.
        /// Вызывается для любого дочернего запроса - полученного как новый, так и отданного из кеша
        /// </summary>
        protected void FireStepHandlers(TRequest request)
        {
            if (_stepActions == null)
                return;

            try
            {
                _stepActions.ExecuteAll(request);
            }
            catch (Exception ex)
            {
                AddUnhandledException(ex);
            }
        }

        protected void CancelWithComparison(Func<TRequest, bool> comparison)
        {
            _requests.Cancel(comparison);
        }

        #region Private Members

        /// <summary>
        /// Создание запроса и добавление обработчиков для запроса
        /// </summary>
        protected TRequest CreateRequest()
        {
            var request = _requests.GetNextRequest();
            if (request != null)
            {
                // Children report their handler exceptions to this composite, so one global event
                // fires per composite level.
                request.AddCallbackExceptionHandler(HandleCallbackErrors);
                request.AddProgressValueChangedHandler(HandleProgressAction);
            }

            return request;
        }

        /// <summary>
        /// Обработчик изменения прогресса загрузки одного из запросов
        /// </summary>
        private void HandleProgressAction(IAsyncRequest obj)
        {
            // The cast requires children to be AsyncRequest, because DeltaProgress is internal to
            // that class.
            var request = (AsyncRequest)obj;

            // Children's deltas are summed and divided by the planned count. Example: 2 children,
            // one at 0.5, gives 0.25 overall.
            _requestProgress += request.DeltaProgress;
            ChangeProgress(_requestProgress / TotalRequestsInPlanCount);
        }

        /// <summary>
        /// Обработка ошибочных событий
        /// </summary>
        private void HandleCallbackErrors(IAsyncRequest request)
        {
            AddUnhandledException(request.HandlerExceptions.LastOrDefault());
        }

        /// <summary>
        /// При добавлении нового запроса перерассчитываем прогресс. Новый прогресс = сумма выполненного + запрошенный
        /// </summary>
        private void CalculateProgressWhenRequestAdded()
        {
            if (State == AsyncRequestState.InProgress)
            {
                float requestsLoadedNow = 0;
                int currentInWork = _requests.CurrentInWork;

                for (int i = 0; i < currentInWork; i++)
                {
                    requestsLoadedNow += _requests.Requests[i].Progress;
                }

                // Only children already created count; planned ones contribute zero, so adding a
                // child while running lowers the overall share.
                _requestProgress = requestsLoadedNow;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
