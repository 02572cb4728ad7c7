/*
 * Loads a local resource of class type T through LocalResourceLoader. The constructor registers
 * StartMainProcess as the request's main process. That process calls LoadResource with the path,
 * the resource type and typeof(T). The loader's two callbacks then feed progress and the final
 * result back into this request.
 */
using System;
using GARDETOR.ResourceSystem.Controllers;
using GARDETOR.ResourceSystem.Loaders;

namespace GARDETOR.ResourceSystem.AsyncRequests
{
    internal class LocalResourceRequest<T> : ExternalResourceRequestBase<T> where T : class
    {
        private LocalResourceLoader _localResourceLoader;
        private LocalResourceType _localResourceType;
        
        internal LocalResourceRequest(string path, LocalResourceType localResourceType,
            LocalResourceLoader localResourceLoader) : base(path)
        {
            _localResourceType = localResourceType;
            _localResourceLoader = localResourceLoader;

            SetMainProcess(this.StartMainProcess);
        }

        private void StartMainProcess()
        {
            // A synchronous throw from LoadResource fails the request instead of escaping to the
            // caller.
            try
            {
                _localResourceLoader.LoadResource(Address, _localResourceType, typeof (T), LoadingCompleteHandle, StepHandle);
            }
            catch (Exception e)
            {
                this.Fail(e);
            }
        }

        private void StepHandle(float progress)
        {
            this.ChangeProgress(progress);
        }

        private void LoadingCompleteHandle(PrideRen.ResourceSystem.ObjectLoadedEventArgs<object> args)
        {
            if (args.Success)
            {
                // The cast throws InvalidCastException if the loaded object is not a T.
                this.Resolve((T)args.Object);
            }
            else
            {
                this.Fail(args.Error);
            }
        }
    }
}
