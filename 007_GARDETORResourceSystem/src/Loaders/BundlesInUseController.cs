using System.Collections.Generic;
using System.Threading;

namespace GARDETOR.ResourceSystem.Loaders
{
    /// <summary>
    /// Контроллер используемых бандлов
    /// </summary>
    public class BundlesInUseController
    {
        private Dictionary<string, int> _bundlesInUse = new Dictionary<string, int>();
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        /// <summary>
        /// Определяет, имеется ли в коллекции бандл с заданным названием
        /// </summary>
        /// <param name="bundleName">Название</param>
        public bool Has(string bundleName)
        {
            // Reads can run side by side; writes in Add and Remove block them.
            _lock.EnterReadLock();

            try
            {
                return _bundlesInUse.ContainsKey(bundleName);
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Добавляет бандл в коллекцию
        /// </summary>
        /// <param name="bundleName">Название</param>
        public void Add(string bundleName)
        {
            _lock.EnterWriteLock();

            try
            {
                // Each Add is counted, and the name stays until as many Removes have come.
                int count;
                _bundlesInUse.TryGetValue(bundleName, out count);
                _bundlesInUse[bundleName] = count + 1;
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Убирает бандл из коллекции
        /// </summary>
        /// <param name="bundleName">Название</param>
        public void Remove(string bundleName)
        {
            _lock.EnterWriteLock();

            try
            {
                // Removing a name that is absent does nothing.
                int count;
                if (_bundlesInUse.TryGetValue(bundleName, out count) && count > 1)
                {
                    _bundlesInUse[bundleName] = count - 1;
                }
                else
                {
                    _bundlesInUse.Remove(bundleName);
                }
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }
    }
}
