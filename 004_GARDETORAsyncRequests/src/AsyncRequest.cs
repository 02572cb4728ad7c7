using GARDETOR.AsyncRequests.ActionChains;
using GARDETOR.AsyncRequests.Exceptions;
using System;
using System.Collections.Generic;
using System.Text;

namespace GARDETOR.AsyncRequests
{
    /// <summary>
    /// Запрос. Сущность, способная хранить в себе асинхронный процесс, несколько других запросов, отслеживать состояния и следить за выполнением асинхронных процессов
    /// </summary>
    public class AsyncRequest : AsyncRequestStateHolder, IAsyncRequest
    {
        /// <summary>
        /// Глобальный обработчик исключений.
        /// Если во время обработки запроса появилось исключение и нет подписчиков на событие - в обработчике появится имерно это исключение.
        /// Если запрос уже был закончен, а обработчики следят за ним, то это исключение попадет в <see cref="GARDETOR.AsyncRequests.ActionChains.SafeEventException.ExceptionForTheCaller"/>,
        /// А исключение, которое БЫЛО ОБРАБОТАНО (ошибка в обработчике) - сюда, в <see cref="GARDETOR.AsyncRequests.ActionChains.SafeEventException.InnerException"/>
        /// </summary>
        public static event Action<IAsyncRequest, Exception> RequestCallbackException;

        /// <summary>
        /// Минимальное значение ΔProgress для вызвова обработчиков события HandlerProgressValueChanged.
        /// </summary>
        private const float ProgressChangeTreshold = 0.01f;

        #region Поля

        /// <summary>
        /// Основной процесс
        /// </summary>
        private Action _mainProcess;

        /// <summary>
        /// Обработчик событий
        /// </summary>
        private SafeEventWithState<IAsyncRequest> _safeEventWithStateChangedHandlers;

        /// <summary>
        /// Обработчик ошибок
        /// </summary>
        private SafeEvent<IAsyncRequest> _handlerCallbacks;

        /// <summary>
        ///  Обработчик изменения прогресса
        /// </summary>
        private SafeEvent<IAsyncRequest> _progressHandlers;

        #region Progress fields

        /// <summary>
        /// Текущее значение выполнения от 0f до 1f
        /// </summary>
        private float _progress;

        /// <summary>
        /// Предыдущее значение выполнения от 0f до 1f. Когда оно изменяется - вызывается обработчик <see cref="_progressHandlers"/>
        /// </summary>
        private float _previousProgress;

        /// <summary>
        /// ΔПрогресса
        /// </summary>
        internal float DeltaProgress;

        #endregion

        #region Model cache

        /// <summary>
        /// Set once Fail, Cancel or Resolve is called while still pending; Start then applies the
        /// cached model instead of running the main process.
        /// </summary>
        private bool _modelSavedToCacheBeforeStart;
        private AsyncRequestModel _cachedModel;

        #endregion

        /// <summary>
        /// Модель
        /// </summary>
        protected AsyncRequestModel _model;

        #endregion

        #region Protected members

        /// <summary>
        /// Создаем запрос
        /// </summary>
        /// <param name="name"></param>
        public AsyncRequest(string name) : base("")
        {
            HandlerExceptions = new List<Exception>();
            Name = name;

            _previousProgress = 0;
            // The base constructor already set State to Pending; this sets only the model copy, so
            // ApplyModel's comparison sees no change until Start moves it on.
            _model.State = AsyncRequestState.Pending;
        }

        /// <summary>
        /// Создаем запрос
        /// </summary>
        public AsyncRequest() : this(string.Empty)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Прогресс выполнения от 0 до 1
        /// </summary>
        public float Progress => _progress;

        /// <summary>
        /// Ошибка. Возникает если произошла ошибка в <see cref="_mainProcess"/> во время запуска
        /// </summary>
        public Exception Error => Model.Error;

        /// <summary>
        /// Данные переданные в <see cref="Resolve(object)"/>
        /// </summary>
        public object Data => Model.Data;

        /// <summary>
        /// Коллекция ошибок, возникающих в обработчиках и других внешних сервисах
        /// </summary>
        public IList<Exception> HandlerExceptions { get; }

        /// <summary>
        /// Текущее состояние
        /// </summary>
        public AsyncRequestModel Model => _model;

        #endregion

        #region Methods

        /// <summary>
        /// Запуск выполнения запроса
        /// </summary>
        public void Start()
        {
            // Start is a no-op once the request has left Pending, so calling it twice never reruns
            // the main process.
            if (!IsPending)
                return;

            if (_modelSavedToCacheBeforeStart)
            {
                // A finish reported before Start is applied here, which fires the Finished
                // handlers and clears them.
                ApplyModel(_cachedModel);
            }
            else
            {
                // Moving to InProgress before the main process runs lets the process call
                // ChangeProgress, Resolve or Fail on itself right away.
                ApplyModel(new AsyncRequestModel() { State = AsyncRequestState.InProgress });

                if (_mainProcess == null)
                {
                    Fail(new AsyncRequestException("Can't start request. Main process is null."));
                    return;
                }

                try
                {
                    _mainProcess();
                }
                catch (Exception ex)
                {
                    // An exception thrown after the process already finished the request cannot
                    // change the outcome, so it is recorded as a handler exception instead.
                    if (Finished)
                    {
                        AddUnhandledException(ex);
                    }
                    else
                    {
                        Fail(ex);
                    }
                }
            }

            // Still pending here means the cached model did not leave Pending, so the request is
            // failed rather than left hanging.
            if (IsPending)
            {
                string info = CreateInfoString();
                Fail(new AsyncRequestException("Can't start request.\n" + info));
            }
        }

        /// <summary>
        /// Добавление обработчика зменения прогресса. Обработчик вызывается только когда ΔПрогресса выше минимального значения <see cref="ProgressChangeTreshold"/>
        /// </summary>
        /// <param name="handler"></param>
        /// <returns></returns>
        public IAsyncRequest AddProgressValueChangedHandler(Action<IAsyncRequest> handler)
        {
            if (_progressHandlers == null)
                _progressHandlers = new SafeEvent<IAsyncRequest>(AddUnhandledException);

            _progressHandlers.AddAction(handler);
            return this;
        }

        /// <summary>
        /// Добавдение обработчика состояния запроса
        /// </summary>
        /// <param name="stateChangedHandler"></param>
        /// <param name="stateMask"></param>
        public IAsyncRequest AddStateChangedHandler(Action<IAsyncRequest> stateChangedHandler, AsyncRequestState stateMask)
        {
            // A request that already finished with a matching state gets the handler called at
            // once, because its handlers were cleared and it will never change state again.
            if (Finished && (stateMask & State) == State)
            {
                stateChangedHandler(this);
            }
            else
            {
                if (_safeEventWithStateChangedHandlers == null)
                    _safeEventWithStateChangedHandlers = new SafeEventWithState<IAsyncRequest>(AddUnhandledException);

                _safeEventWithStateChangedHandlers.AddAction(stateChangedHandler, stateMask);
            }

            return this;
        }

        /// <summary>
        /// Добавдение обработчика состояния запроса после завершения запроса
        /// </summary>
        /// <param name="stateChangedHandler"></param>
        /// <param name="finishStateMask"></param>
        public IAsyncRequest AddStateChangedHandler(Action<IAsyncRequest> stateChangedHandler, AsyncRequestFinishResult finishStateMask)
        {
            return AddStateChangedHandler((IAsyncRequest r) =>
            {
                if ((FinishState & finishStateMask) != 0)
                    stateChangedHandler(r);
            }, AsyncRequestState.Finished);
        }

        /// <summary>
        /// Подписка обработчика на ошибки непосредственно в самом запросе (А не в выполняемом процессе)
        /// </summary>
        /// <param name="handler"></param>
        public IAsyncRequest AddCallbackExceptionHandler(Action<IAsyncRequest> handler)
        {
            if (_handlerCallbacks == null)
                _handlerCallbacks = new SafeEvent<IAsyncRequest>(null);

            _handlerCallbacks.AddAction(handler);
            return this;
        }

        /// <summary>
        /// Изменения прогреса выполнения
        /// </summary>
        /// <param name="progress"></param>
        public void ChangeProgress(float progress)
        {
            // Progress is reported only while InProgress; an unchanged value against the last
            // reported one is ignored.
            if (State != AsyncRequestState.InProgress || progress == _previousProgress)
                return;

            if (progress > 1)
                progress = 1;
            else if (progress < 0)
                progress = 0;

            // DeltaProgress is measured from the last stored value, not the last reported one, so
            // composites can sum it. Example: 0.2 then 0.205 gives delta 0.005 with no
            // notification, then 0.212 gives delta 0.007 and fires, since 0.212 minus 0.2 is at
            // least 0.01.
            DeltaProgress = progress - _progress;
            _progress = progress;

            bool thresholdReached = Math.Abs(_previousProgress - _progress) >= ProgressChangeTreshold;

            //Вызываем обработчики вне зависимости от превышения порога в двух случаях:
            // 1) Прогресс достиг 100% - нужно оповестить подписчиков
            // 2) Превышен порог - вызываем обработчики
            if (progress == 1 || thresholdReached)
            {
                _previousProgress = _progress;
                _progressHandlers?.ExecuteAll(this);
            }
        }

        protected virtual void ClearHandlers()
        {
            _safeEventWithStateChangedHandlers?.Clear();
            _handlerCallbacks?.Clear();
            _progressHandlers?.Clear();
        }

        /// <summary>
        /// Запрос окончился с ошибкой
        /// </summary>
        public void Fail(Exception exception)
        {
            // Like Cancel and Resolve, this is ignored once finished; before Start it is only
            // cached.
            ApplyOrSaveModel(AsyncRequestModel.CreateFailed(exception));
        }

        /// <summary>
        /// Запрос отменен
        /// </summary>
        public virtual void Cancel()
        {
            ApplyOrSaveModel(AsyncRequestModel.CreateCanceled());
        }

        /// <summary>
        /// Запрос окончен успешно
        /// </summary>
        public void Resolve()
        {
            ApplyOrSaveModel(AsyncRequestModel.CreateResolved());
        }

        /// <summary>
        /// Запрос окончен успешно
        /// </summary>
        public void Resolve(object data)
        {
            ApplyOrSaveModel(AsyncRequestModel.CreateResolved(data));
        }

        /// <summary>
        /// Создание успешно заполненного запроса
        /// </summary>
        public static IAsyncRequest GetResolved(object data = null)
        {
            var request = new AsyncRequest();
            // The request is still Pending here, so the result is only cached; it becomes Finished
            // when Start is called.
            request.Resolve(data);

            return request;
        }

        /// <summary>
        /// Создание ложного запроса
        /// </summary>
        public static IAsyncRequest GetFailed(Exception ex)
        {
            var request = new AsyncRequest();
            request.Fail(ex);

            return request;
        }

        /// <summary>
        /// Добавление действия. Действие выполняется в методе <see cref="Start"/>
        /// </summary>
        /// <param name="mainProcess"></param>
        public IAsyncRequest SetMainProcess(Action<IAsyncRequest> mainProcess)
        {
            SetMainProcess(() => mainProcess(this));
            return this;
        }

        /// <summary>
        /// Добавление действия. Действие выполняется в методе <see cref="Start"/>
        /// </summary>
        /// <param name="mainProcess"></param>
        public IAsyncRequest SetMainProcess(Action mainProcess)
        {
            if (_mainProcess != null)
                throw new InvalidOperationException("Main process already specified");

            _mainProcess = mainProcess;
            
            return this;
        }

        /// <summary>
        /// Cohесть обработчик состояния <see cref="AsyncRequestState.Finished"/> с проверкой, что именно Cancel. Полезно, когда при явной передаче состояния в <see cref="Cancel"/> невозможно сделать обработчик
        /// </summary>
        /// <param name="cancelProcess"></param>
        public IAsyncRequest SetCancelProcess(Action<IAsyncRequest> cancelProcess)
        {
            AddStateChangedHandler((IAsyncRequest r) =>
            {
                if (r.Canceled)
                    cancelProcess(r);
            }, AsyncRequestState.Finished);
            
            return this;
        }

        /// <summary>
        /// Применение модели к вызывающему объекту
        /// </summary>
        public void ApplyModel(IAsyncRequest request)
        {
            ApplyOrSaveModel(request.Model);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Создаем строку информации при ошибочной попытке запуска запроса <see cref="Start"/>
        /// </summary>
        private string CreateInfoString()
        {
            var builder = new StringBuilder();

            if (_modelSavedToCacheBeforeStart)
            {
                builder.AppendLine("Tried to apply cached model.");
                bool modelIsEmpty = _cachedModel.State == AsyncRequestState.None;
                builder.AppendLine($"Cached model is empty? {modelIsEmpty}");
                builder.AppendLine($"Cached model state : {_cachedModel.State}");
            }
            else
            {
                builder.AppendLine("Tried to start main process.");
                builder.AppendLine($"Main process is null? {_mainProcess == null}");
            }

            builder.AppendLine(ToString());

            return builder.ToString();
        }

        /// <summary>
        /// Применение или сохранение в кеш состояния запроса
        /// </summary>
        /// <param name="newModel"></param>
        private void ApplyOrSaveModel(AsyncRequestModel newModel)
        {
            // State only moves forward in enum order; an equal or earlier state, or the All mask,
            // is dropped. A finished request therefore ignores later Fail, Cancel or Resolve.
            if (newModel.State <= State || newModel.State == AsyncRequestState.All)
                return;

            // While pending, the model is held until Start so the request never jumps from Pending
            // straight to Finished without starting.
            if (State == AsyncRequestState.Pending)
            {
                _cachedModel = newModel;
                _modelSavedToCacheBeforeStart = true;
            }
            else
            {
                ApplyModel(newModel);
            }
        }

        /// <summary>
        /// Применяем модель
        /// </summary>
        private void ApplyModel(AsyncRequestModel newModel)
        {
            _model = newModel;
            if (State != newModel.State)
            {
                // Finishing forces progress to 1 before State changes, because ChangeProgress only
                // runs while InProgress.
                if (newModel.State == AsyncRequestState.Finished)
                    ChangeProgress(1);

                State = newModel.State;
                FinishState = newModel.FinishResult;

                ChangeState(_model.State);
                // Handlers are dropped after the finish notification, so each subscriber is called
                // at most once for Finished.
                if (State == AsyncRequestState.Finished)
                    ClearHandlers();
            }
        }

        /// <summary>
        /// Смена состояния
        /// </summary>
        /// <param name="state"></param>
        private void ChangeState(AsyncRequestState state)
        {
            State = state;
            FireHandlersByState(State, this);
        }

        /// <summary>
        /// Вызов соответст вующих состоянию обработчиков
        /// </summary>
        private void FireHandlersByState(AsyncRequestState state, IAsyncRequest value)
        {
            _safeEventWithStateChangedHandlers?.ExecuteByState(state, value);
        }

        /// <summary>
        /// Обработка исключений, возникающих в обработчиках и других внешних сервисах
        /// </summary>
        /// <param name="exception"></param>
        protected void AddUnhandledException(Exception exception)
        {
            if (exception == null)
                return;

            // The same exception object is reported only once, even if it reaches here from
            // several places.
            if (!HandlerExceptions.Contains(exception))
            {
                HandlerExceptions.Add(exception);
                // Per-request error handlers run first, then the global RequestCallbackException
                // event.
                _handlerCallbacks?.ExecuteAll(this);
                OnRequestCallbackException(this, exception);
            }
        }

        /// <summary>
        /// Вызов глобального обработчика исключений
        /// </summary>
        private static void OnRequestCallbackException(IAsyncRequest request, Exception ex)
        {
            RequestCallbackException?.Invoke(request, ex);
        }

        #endregion
    }

    /// <summary>
    /// Запланированное действие - модель запроса
    /// </summary>
    public struct AsyncRequestModel
    {
        /// <summary>
        /// Состояние запроса
        /// </summary>
        public AsyncRequestState State;

        /// <summary>
        /// Результат завершения
        /// </summary>
        public AsyncRequestFinishResult FinishResult;

        /// <summary>
        /// Данные запроса
        /// </summary>
        public object Data;

        /// <summary>
        /// Ощибка запроса
        /// </summary>
        public Exception Error;

        #region FactoryMethods

        /// <summary>
        /// Создание модели неуспешного окончания запроса
        /// </summary>
        public static AsyncRequestModel CreateFailed(Exception ex)
        {
            return new AsyncRequestModel
            {
                State = AsyncRequestState.Finished,
                FinishResult = AsyncRequestFinishResult.Failed,
                Error = ex,
                Data = null
            };
        }

        /// <summary>
        /// Создание модели успешного окончания запроса
        /// </summary>
        public static AsyncRequestModel CreateResolved(object data)
        {
            return new AsyncRequestModel
            {
                State = AsyncRequestState.Finished,
                FinishResult = AsyncRequestFinishResult.Resolved,
                Error = null,
                Data = data
            };
        }

        /// <summary>
        /// Создание модели успешного окончания запроса
        /// </summary>
        public static AsyncRequestModel CreateResolved()
        {
            return new AsyncRequestModel
            {
                State = AsyncRequestState.Finished,
                FinishResult = AsyncRequestFinishResult.Resolved,
                Error = null,
                Data = null
            };
        }

        /// <summary>
        /// Создание модели окончания запроса, который был отменен
        /// </summary>
        public static AsyncRequestModel CreateCanceled()
        {
            return new AsyncRequestModel
            {
                State = AsyncRequestState.Finished,
                FinishResult = AsyncRequestFinishResult.Canceled,
                Error = null,
                Data = null
            };
        }

        #endregion
    }
}
