/*
 * Priority queue that caps how many resource requests run at once. AddRequest enqueues a request
 * and subscribes to its priority changes, which mark the list for re-sorting. TryStartNextRequest
 * sorts lazily, discards canceled entries from the front and moves the first live one into the
 * active list. FreeRequest must be called when a request ends to open its slot again. Every list
 * access takes a lock on _queue.
 */
using System;
using System.Collections.Generic;

internal class ResourcesLoadingQueue {
    private readonly List<PrideRen.ResourceSystem.BasicResourceRequest> _queue = new List<PrideRen.ResourceSystem.BasicResourceRequest> ();
    private readonly List<PrideRen.ResourceSystem.BasicResourceRequest> _activeRequests = new List<PrideRen.ResourceSystem.BasicResourceRequest> ();
    /// <summary>
    /// Set on any add or priority change so sorting happens once per start rather than on every
    /// change.
    /// </summary>
    private bool _requireSorting = false;

    public ResourcesLoadingQueue( int maxActiveRequestsCount ) {
        MaxActiveRequestsCount = maxActiveRequestsCount;
    }

    /// <summary>
    /// Monitor locks are reentrant, so TryStartNextRequest can read this while already holding the
    /// lock.
    /// </summary>
    public bool IsBusy { get { lock ( _queue ) return _activeRequests.Count >= MaxActiveRequestsCount; } }

    public int MaxActiveRequestsCount { get; set; }

    public void AddRequest( PrideRen.ResourceSystem.BasicResourceRequest resourceRequest ) {
        lock ( _queue ) {
            _queue.Add( resourceRequest );
            resourceRequest.OnPriorityChanged += OnRequestPriorityChanged;
            _requireSorting = true;
        }
    }

    public PrideRen.ResourceSystem.BasicResourceRequest TryStartNextRequest() {
        lock ( _queue ) {
            if ( _queue.Count == 0 || IsBusy ) {
                return null;
            }

            if ( _requireSorting ) {
                // Sorts in descending order: comparing Low (0) with High (2) gives 2 - 0 = 2, so
                // High goes first; the largest possible difference, 1073741826, fits in an int.
                _queue.Sort( ( item1, item2 ) => (GetPriority( item2 ) - GetPriority( item1 )) );
                _requireSorting = false;
            }

            PrideRen.ResourceSystem.BasicResourceRequest nextRequest = null;
            // Canceled requests removed here are dropped for good; if every remaining request is
            // canceled the queue empties and null is returned.
            do {
                PrideRen.ResourceSystem.BasicResourceRequest request = _queue[0];
                _queue.RemoveAt( 0 );
                request.OnPriorityChanged -= OnRequestPriorityChanged;
                if ( !request.IsCanceled ) {
                    nextRequest = request;
                }
            }
            while ( nextRequest == null && _queue.Count != 0 );

            if ( nextRequest != null ) {
                _activeRequests.Add( nextRequest );
            }

            return nextRequest;
        }
    }

    /// <summary>
    /// Requests not in the active list are ignored, so a second free of the same request does
    /// nothing.
    /// </summary>
    public void FreeRequest( PrideRen.ResourceSystem.BasicResourceRequest resourceRequest ) {
        lock ( _queue ) {
            if ( _activeRequests.Contains( resourceRequest ) ) {
                _activeRequests.Remove( resourceRequest );
            }
        }
    }

    /// <summary>
    /// Clears only waiting requests; active ones stay counted until freed.
    /// </summary>
    public void Uninit() {
        lock ( _queue ) {
            _queue.Clear();
        }
    }

    private int GetPriority( PrideRen.ResourceSystem.BasicResourceRequest request ) {
        int result = (int)request.Priority;
        // Requests already in memory outrank every plain priority: Normal (1) becomes 1 +
        // 1073741823 = 1073741824.
        if ( request.IsInstanceOf<PrideRen.ResourceSystem.AssetResourceRequest>() && request.As<PrideRen.ResourceSystem.AssetResourceRequest>().IsInMemory() ) {
            // Insure it will return a bigger number then what we return above for priority.
            result += int.MaxValue / 2;
        }

        return result;
    }

    /// <summary>
    /// Only flags a re-sort; the new order applies at the next TryStartNextRequest.
    /// </summary>
    private void OnRequestPriorityChanged( ResourcesPriority priority ) {
        _requireSorting = true;
    }
}
