using System.Collections.Generic;
using System.Threading;

namespace GARDETOR.ResourceSystem.Loaders
{
    /// <summary>
    /// Контроллер используемых бандлов
    /// </summary>
    public class BundlesInUseController
    {
        private HashSet<string> _bundlesInUse = new HashSet<string>();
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
                return _bundlesInUse.Contains(bundleName);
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
                // Adding a name that is already present leaves the set unchanged, because names
                // are not counted.
                _bundlesInUse.Add(bundleName);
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
                _bundlesInUse.Remove(bundleName);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }
    }
}
