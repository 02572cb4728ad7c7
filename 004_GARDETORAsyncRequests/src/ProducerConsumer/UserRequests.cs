/*
 * Holds the user requests waiting on one key's worker and passes that worker's progress and final
 * model to each of them in list order. Adding the same request twice keeps a single entry. It has
 * no lock of its own: RequestsPool calls it under its lock, except progress, which arrives from
 * the worker's handler.
 */
using System.Collections.Generic;

namespace GARDETOR.AsyncRequests.ProducerConsumer {
    internal class UserRequests<TKey> {
        public TKey Key { get; private set; }

        public UserRequests(TKey key) {
            Key = key;
            UserRequestList = new List<IAsyncRequest>();
        }

        public int RequestCount { get { return UserRequestList.Count; } }

        public void AddRequest(IAsyncRequest request) {
            if (!UserRequestList.Contains(request)) {
                UserRequestList.Add(request);
            }
        }

        public void RemoveRequest(IAsyncRequest request) {
            UserRequestList.Remove(request);
        }

        public void ApplyModel(IAsyncRequest request) {
            for (var i = 0; i < UserRequestList.Count; i++) {
                UserRequestList[i].ApplyModel(request);
            }
        }

        public void ChangeProgress(float progress) {
            for (var i = 0; i < UserRequestList.Count; i++) {
                UserRequestList[i].ChangeProgress(progress);
            }
        }

        private List<IAsyncRequest> UserRequestList;
    }
}
