using System;
using System.Collections.Generic;

namespace GARDETOR.GOB.Utilities.IoC
{
    /// <summary>
    /// The game's services by type: each is made on its first Resolve and shared afterwards.
    /// </summary>
    public class Container
    {
        public static readonly Container Instance = new Container();

        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public T Resolve<T>() where T : new()
        {
            object instance;
            if (!_instances.TryGetValue(typeof(T), out instance))
            {
                instance = new T();
                _instances[typeof(T)] = instance;
            }
            return (T)instance;
        }
    }
}
