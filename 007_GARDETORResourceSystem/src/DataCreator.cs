/*
 * Maps a target type to an IResourceDataCreator that turns downloaded bytes into that type. byte[]
 * is always available and returns the bytes unchanged. Bind allows only one creator for each type.
 */
using System.Collections.Generic;
using System;
using GARDETOR.ResourceSystem.Infrastructure;

namespace GARDETOR.ResourceSystem
{
	public class DataCreator
	{
		private Dictionary<Type, IResourceDataCreator> _resourceDataCreators = new Dictionary<Type, IResourceDataCreator>();

        private static Type _byteArrayType = typeof(byte[]);

		public void Bind<T>(IResourceDataCreator resourceDataCreator)
		{
			Type type = typeof(T);
			// HasCreator is true for byte[] even when nothing is bound, so Bind<byte[]> always
			// throws.
			if (HasCreator(type))
			{
                throw new InvalidOperationException($"Bind for {type} already exists");
            }
			_resourceDataCreators.Add(type, resourceDataCreator);
		}

		public bool HasCreator(Type type)
		{
			return _resourceDataCreators.ContainsKey(type) || type == _byteArrayType;
		}

		public T Create<T>(byte[] bytes)
		{
			Type type = typeof(T);

			if (!HasCreator(type))
			{
				throw new InvalidOperationException($"Builder bind for {type} doesn't exist");
			}

			// If the bound creator returns an object that is not a T, this cast throws.
			return (T)(type == _byteArrayType ? bytes : _resourceDataCreators[type].Create(bytes));
		}
	}
}
