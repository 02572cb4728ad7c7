/*
 * Base class for remote providers. It checks its arguments, keeps the shared ConnectionData and
 * ITrafficController, and builds a string-keyed ProducerConsumerController, through which
 * subclasses queue work via RegisterRequest. The queue runs at most MaxActiveLoadings requests at
 * once on a ThreadAsyncProcessProvider, with UseDispatcher set.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.ProducerConsumer;
using GARDETOR.ResourceSystem.Infrastructure;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    public abstract class RemoteDataProviderBase
    {
        protected readonly ConnectionData _connectionData;
        protected readonly ProducerConsumerController<string> _requestLoadingQueue;
        protected readonly ITrafficController _trafficController;

        protected RemoteDataProviderBase(string name, ConnectionData connectionData, ITrafficController trafficController)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            
            if (connectionData == null)
                throw new ArgumentNullException("connectionData");

            _connectionData = connectionData;
            _trafficController = trafficController;

            var settings = new ConsumerSettings(new ThreadAsyncProcessProvider())
            {
                MaxRunningRequestsCount = _connectionData.MaxActiveLoadings,
                UseDispatcher = true,
            };

            // For example, the name "remote_data_provider" gives the queue name
            // "remote_data_provider_loader".
            var loaderName = string.Format("{0}_loader", name);
            _requestLoadingQueue = new ProducerConsumerController<string>(loaderName, settings);
            
            // Adds a handler to the static ServicePointManager callback, so it affects every
            // connection in the process: a server certificate passes only when no SSL policy
            // errors were reported.
            ServicePointManager.ServerCertificateValidationCallback +=
                (sender, certificate, chain, policyErrors) => policyErrors == SslPolicyErrors.None;
        }
        
        protected void RegisterRequest(string key, IAsyncRequest userRequest, Func<IAsyncRequest> workerRequestCreator)
        {
            _requestLoadingQueue.RegisterRequest(key, userRequest, workerRequestCreator);
        }
    }
}
