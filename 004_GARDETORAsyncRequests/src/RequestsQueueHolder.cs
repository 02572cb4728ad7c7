/*
 * Keeps the plan of child requests for a composite request and turns plan entries into live
 * requests one at a time. Each plan entry is an adapter: a ready request, a parameterless factory,
 * or a factory that receives the request created just before it. GetNextRequest walks the plan
 * with _index and appends each created request to _requestList, so the two lists line up position
 * by position while nothing has been removed. The two Cancel methods cancel and remove entries,
 * either by predicate or all at once.
 */
using System.Collections.Generic;
using System;

namespace GARDETOR.AsyncRequests
{
    public class RequestsQueueHolder<TRequest> where TRequest : IAsyncRequest
    {
        #region Fields

        /// <summary>
        /// Every planned entry in the order added. TotalCount counts this list, so entries already
        /// turned into requests still count.
        /// </summary>
        private List<RequestAdapter> _requestsPlan;
        /// <summary>
        /// Выполняющиеся в данный момент запросы
        /// </summary>
        private List<TRequest> _requestList;
        /// <summary>
        /// Position of the next plan entry to create. Only GetNextRequest raises it; Cancel lowers
        /// or resets it.
        /// </summary>
        private int _index;

        #endregion

        #region Constructors

        public RequestsQueueHolder(int capacity = 0)
        {
            _requestsPlan = new List<RequestAdapter>(capacity);
            _requestList = new List<TRequest>(capacity);
            _index = 0;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Всего запросов
        /// </summary>
        public int TotalCount => _requestsPlan.Count;

        /// <summary>
        /// Количество запросов в обработке
        /// </summary>
        public int CurrentInWork => _requestList.Count;

        /// <summary>
        /// Запросы
        /// </summary>
        public List<TRequest> Requests => _requestList;

        /// <summary>
        /// Можно создать еще запрос
        /// </summary>
        public bool CanCreateRequest => _requestsPlan.Count > 0 && _index < _requestsPlan.Count;

        #endregion

        #region Public members

        /// <summary>
        /// Добавление запроса в список запланированных
        /// </summary>
        public virtual void AddRequest(TRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // Only requests already created are checked for duplicates; a request still waiting in
            // the plan is not compared.
            if (_requestList.Contains(request))
                throw new InvalidOperationException("Request already added");

            var adapter = new RealRequest(request);
            _requestsPlan.Add(adapter);
        }

        /// <summary>
        /// Добавление запроса в список запланированных
        /// </summary>
        public virtual void AddRequest(Func<TRequest> requestCreator)
        {
            // The factory is stored as given and runs only when GetNextRequest reaches this entry,
            // so the request is built lazily.
            var adapter = new RequestCreator(requestCreator);
            _requestsPlan.Add(adapter);
        }

        /// <summary>
        /// Добавление запроса в список запланированных
        /// </summary>
        public virtual void AddRequest(Func<TRequest, TRequest> requestCreator)
        {
            var adapter = new RequestCreatorWithData(requestCreator);
            _requestsPlan.Add(adapter);
        }

        public TRequest GetNextRequest()
        {
            int requestCount = _requestList.Count;

            // Once the plan is used up this returns default, which is null for reference types;
            // AsyncRequestQueue treats null as the end of its chain.
            if (!CanCreateRequest)
                return default(TRequest);

            TRequest prevRequest = default(TRequest);
            // The predecessor is the created request at _index - 1. For the first entry, or when
            // that position lies beyond the created list after removals, default is passed.
            // Example: after two entries are created (_index 2, two requests), the third entry's
            // factory receives _requestList[1].
            int prevIndex = _index - 1;

            if (prevIndex >= 0 && prevIndex < requestCount)
                prevRequest = _requestList[prevIndex];

            var request = _requestsPlan[_index].CreateRequest(prevRequest);
            // The request is appended before _index advances, which keeps _requestList[k] tied to
            // plan entry k.
            _requestList.Add(request);
            _index++;
            
            return request;
        }

        public void Cancel(Func<TRequest, bool> comparison)
        {
            // Walks backwards so that RemoveAt does not shift entries still to be visited. Only
            // RealRequest entries can match. When a removed entry sits before _index, _index drops
            // by one so it still points at the same next entry. Example: with plan [A, B, C] and
            // _index 2, if A matches the plan becomes [B, C] and _index 1, still pointing at C.
            for (int i = _requestsPlan.Count - 1; i >= 0; i--)
            {
                if (_requestsPlan[i].Cancel(comparison))
                {
                    _requestsPlan.RemoveAt(i);
                    if (i < _index)
                        _index--;
                }
            }

            // The predicate is also applied to created requests; each match is canceled and
            // dropped, which lowers CurrentInWork.
            for (int i = _requestList.Count - 1; i >= 0; i--)
            {
                TRequest request = _requestList[i];
                // Removing created requests shifts positions, so _index can point past the list
                // afterward.
                if (comparison(request))
                {
                    request.Cancel();
                    _requestList.RemoveAt(i);
                }
            }
        }

        public void Cancel()
        {
            // Each plan entry is canceled from the end: ready requests get Cancel, and factories
            // drop their delegate.
            for (int i = _requestsPlan.Count - 1; i >= 0; i--)
            {
                _requestsPlan[i].Cancel();
            }

            // Cancelling clears the plan and resets _index, so new entries are created from the
            // start.
            _requestsPlan.Clear();
            _index = 0;

            // Each created request is then canceled and the list emptied, so TotalCount,
            // CurrentInWork and CanCreateRequest all read as empty afterwards.
            for (int i = _requestList.Count - 1; i >= 0; i--)
            {
                _requestList[i].Cancel();
            }

            _requestList.Clear();
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Shape of one plan entry: build the request given its predecessor, cancel when a
        /// predicate matches and report whether it did, or cancel unconditionally.
        /// </summary>
        private abstract class RequestAdapter
        {
            public abstract TRequest CreateRequest(TRequest prevRequest);
            public abstract bool Cancel(Func<TRequest, bool> comparison);
            public abstract void Cancel();
        }

        /// <summary>
        /// Wraps a request supplied up front. CreateRequest returns that same instance and ignores
        /// the predecessor.
        /// </summary>
        private class RealRequest : RequestAdapter
        {
            private TRequest _request;

            public RealRequest(TRequest request)
            {
                _request = request;
            }

            public override TRequest CreateRequest(TRequest prevRequest)
            {
                return _request;
            }

            public override bool Cancel(Func<TRequest, bool> comparison)
            {
                if (comparison(_request))
                {
                    Cancel();
                    return true;
                }

                return false;
            }

            public override void Cancel()
            {
                _request.Cancel();
            }
        }

        /// <summary>
        /// Calls the factory on each CreateRequest. The predicate cancel never matches, since
        /// nothing has been built to test, and the plain cancel only discards the delegate.
        /// </summary>
        private class RequestCreator : RequestAdapter
        {
            private Func<TRequest> _requestCreator;

            public RequestCreator(Func<TRequest> requestCreator)
            {
                _requestCreator = requestCreator;
            }

            public override TRequest CreateRequest(TRequest prevRequest)
            {
                return _requestCreator();
            }

            public override bool Cancel(Func<TRequest, bool> comparison)
            {
                return false;
            }

            public override void Cancel()
            {
                _requestCreator = null;
            }
        }

        /// <summary>
        /// Works like RequestCreator, except that the factory also receives the predecessor
        /// request.
        /// </summary>
        private class RequestCreatorWithData : RequestAdapter
        {
            private Func<TRequest, TRequest> _requestCreator;

            public RequestCreatorWithData(Func<TRequest, TRequest> requestCreator)
            {
                _requestCreator = requestCreator;
            }

            public override TRequest CreateRequest(TRequest prevRequest)
            {
                return _requestCreator(prevRequest);
            }

            public override bool Cancel(Func<TRequest, bool> comparison)
            {
                return false;
            }

            public override void Cancel()
            {
                _requestCreator = null;
            }
        }

        #endregion
    }
}
