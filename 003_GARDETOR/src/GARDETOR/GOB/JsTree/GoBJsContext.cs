using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.BaseImplementations;
using PrideRen.AmfModule.NewJsTree.Logging;
using GARDETOR.GOB.Utility.Pooling;
using UnityEngine;

namespace GARDETOR.GOB.JsTree
{
	//Контекст js для интеграции с гобом
    public class GoBJsContext : BaseContext, ICyclicPoolElement
    {
		//провайдер контента контекста по умолчанию
		static IContentProvider contentProvider = new GoBJsContentProvider ();

		//пул контекстов скриптов
		static CyclicPool<GoBJsContext> pool = new CyclicPool<GoBJsContext> ();

        /// <summary>
        /// Every instance shares one static content provider.
        /// </summary>
        public GoBJsContext()
        {
            Content = contentProvider;
            Log = null;
			Members = null;
        }

        public GoBJsContext(object initialObject) : this()
        {
            Object = initialObject;
		}

		//Коллбэки контейнера

		public bool inUse { get; set; }

		/// <summary>
		/// Nothing is reset here; state is reset in Prepare when the context is retained again.
		/// </summary>
		public void Clear()
		{ }

		//Доступ к контексту

		static void Prepare(IContext result, object initialObject)
		{
			// Pooled contexts keep state from their last use, so all of it is reset; Time is
			// stamped here, once per retain.
			result.Error = null;
			result.Time = Utils.TimestampServer();
			result.Activator = null;
			result.Initial = null;
			result.Object = initialObject;
			result.ClearVars();
		}

		/// <summary>
		/// Получить контекст для интеграции с гобом
		/// </summary>
		/// <param name="initialObject">Начальный объект</param>
		public static IContext Retain(object initialObject = null)
		{
			var result = pool.Retain();

			Prepare(result, initialObject);

			return result;
		}

		/// <summary>
		/// Вернуть контекст скриптов
		/// </summary>
		/// <param name="context">Контекст</param>
		public static void Release(IContext context)
		{
			// Null is ignored; any other context must be a GoBJsContext or the cast throws.
			if (context == null)
				return;

			pool.Release((GoBJsContext)context);
		}

		protected override IContext CreateNewContext ()
		{
			Debug.LogError ("Can and will cause a leak in GoBJsContext pool");
			return Retain (Object);
		}
    }
}
