using GARDETOR.AsyncRequests.Exceptions;
using System.Collections.Generic;

namespace GARDETOR.AsyncRequests
{
    /// <summary>
    /// Декоратор - создает связку между множеством запросов.
    /// Запрос выполняется в момент выполнения основного запроса <see cref="Master"/>
    /// </summary>
    public class RequestBinder : RequestDecorator
    {
        /// <summary>
        /// SlavesCount is read under the same lock used by every slave list change.
        /// </summary>
        public int SlavesCount
        {
            get
            {
                lock (_lock)
                {
                    return _slaves.Count;
                }
            }
        }

        #region Variables
        /// <summary>
        /// Запросы-зависимости. После выполнения "главного" запроса <see cref="Master"/> - эти запросы тоже выполняются
        /// </summary>
        private List<IAsyncRequest> _slaves = new List<IAsyncRequest>();
        private object _lock = new object();
        #endregion

        #region Constructors

        /// <summary>
        /// Создаем декоратор
        /// </summary>
        public RequestBinder(string name, IAsyncRequest masterRequest) : base(name, masterRequest)
        {
        }

        /// <summary>
        /// Создаем декоратор
        /// </summary>
        public RequestBinder(IAsyncRequest masterRequest) : base(masterRequest)
        {
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Подписка запроса-зависимости. После выполнения <see cref="Master"/> - запрос <paramref name="request"/> начнет выполняться
        /// </summary>
        public void AddSlave(IAsyncRequest request)
        {
            lock (_lock)
            {
                // Adding the same request twice throws instead of mirroring it twice.
                if (_slaves.Contains(request))
                    throw new AsyncRequestException("Try register existing request: " + request);

                // A new slave copies the master's current model and progress, so it starts in the
                // same state.
                request.ApplyModel(Master);
                request.ChangeProgress(Master.Progress);
                _slaves.Add(request);
            }
        }

        /// <summary>
        /// Удаление запроса-зависимости
        /// </summary>
        public void RemoveSlave(IAsyncRequest request)
        {
            lock (_lock)
            {
                _slaves.Remove(request);
            }
        }

        /// <summary>
        /// Удаление всех запросов. <see cref="Master"/> при этом не удаляется
        /// </summary>
        public void ClearSlaves()
        {
            lock (_lock)
            {
                _slaves.Clear();
            }
        }

        #endregion

        #region Protected members

        /// <summary>
        /// Вызов процесса отмены. Вызываем явно 'Cancel' у <see cref="Master"/>!
        /// </summary>
        protected override void CancelProcess(IAsyncRequest request)
        {
            base.CancelProcess(request);
            // After cancellation the slaves are detached, so later master changes no longer reach
            // them.
            ClearSlaves();
        }

        /// <summary>
        /// Процесс вызывается при изменении состояния процесса <see cref="Master"/>
        /// </summary>
        protected override void HandleWorkerProgress(IAsyncRequest request)
        {
            // Slaves update before the binder itself, and the whole loop runs under the lock over a
            // copy of the slave list, so a slave handler may add or remove slaves on this binder.
            DoForEachSubscriber(r => r.ChangeProgress(request.Progress));
            base.HandleWorkerProgress(request);
        }

        /// <summary>
        /// Процесс вызывается при изменении состояния процесса <see cref="Master"/>
        /// </summary>
        protected override void WorkerStateChanged(IAsyncRequest request)
        {
            // Slaves take the master's model through ApplyModel, so they are also bound by the
            // forward-only state rule.
            DoForEachSubscriber(r => r.ApplyModel(request));
            base.WorkerStateChanged(request);
        }

        private void DoForEachSubscriber(System.Action<IAsyncRequest> action)
        {
            lock (_lock)
            {
                foreach (var asyncRequest in _slaves.ToArray())
                {
                    action(asyncRequest);
                }
            }
        }
        #endregion
    }
}
