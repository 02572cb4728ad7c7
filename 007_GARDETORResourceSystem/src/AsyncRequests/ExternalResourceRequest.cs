/*
 * Decorates a master request for a resource of class type T at a given address and version. A
 * worker failure is turned into an ExternalResourceRequestException.
 */
using System;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.Exceptions.ExternalResource;

namespace GARDETOR.ResourceSystem.AsyncRequests
{
    public class ExternalResourceRequest<T> : RequestDecorator<T> where T : class
    {
        public string Address { get; protected set; }
        public uint Version { get; protected set; }

        public Type ResourceType { get; private set; }

        public ExternalResourceRequest(string address, IAsyncRequest masterRequest, uint version = 1) : base(masterRequest)
        {
            Address = address;
            Version = version;
            ResourceType = typeof(T);
        }

        /// <summary>
        /// On failure, the worker's error is wrapped together with Address, Version and T, and the
        /// method returns without calling ApplyModel. Otherwise the worker request is handed to
        /// ApplyModel.
        /// </summary>
        protected override void WorkerStateChanged(IAsyncRequest request)
        {
            if (request.Failed)
            {
                Fail(new ExternalResourceRequestException(Address, Version, ResourceType, request.Error));
                return;
            }
			
            this.ApplyModel(request);
        }
    }
}
