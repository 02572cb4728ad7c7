/*
 * A typed request handle that checks its arguments and turns the untyped calls made by the
 * initialize coroutine into calls on a typed initializer and callback.
 */
using System;

namespace PrideRen.ResourceSystem.InitializeSystem
{
	public class InitializeRequestHandle<T> : InitializeRequestHandle where T : class
	{
		public Action<ObjectLoadedEventArgs<T>> Callback
		{
			get;
			set;
		}

		public IAssetInitializer<T> Initializer
		{
			get;
			set;
		}

		public InitializeRequestHandle(AssetRequest request, IAssetInitializer<T> initializer, Action<ObjectLoadedEventArgs<T>> callback)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			if (initializer == null)
			{
				throw new ArgumentNullException("initializer");
			}

			if (callback == null)
			{
				throw new ArgumentNullException("callback");
			}

			Request = request;
			Initializer = initializer;
			Callback = callback;
		}

		internal override void InvokeInitializer(object asset)
		{
			// The asset is cast with as, so an object of another type reaches the initializer as
			// null.
			Initializer.Initialize(asset as T);
		}

		internal override void InvokeCallback(ObjectLoadedEventArgs<object> callbackParams)
		{
			// When the args carry no Error, their Object is forwarded cast to T; otherwise only
			// the error is passed on.
			Callback(callbackParams.Error == null ? new ObjectLoadedEventArgs<T>(callbackParams.Object as T) : new ObjectLoadedEventArgs<T>(callbackParams.Error));
		}
	}
}
