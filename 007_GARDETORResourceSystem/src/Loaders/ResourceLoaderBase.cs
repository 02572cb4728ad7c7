/*
 * Holds the file provider and file cache that derived loaders share; the constructor sets both
 * once.
 */
using GARDETOR.ResourceSystem.Infrastructure;

namespace GARDETOR.ResourceSystem.Loaders
{
    /// <summary>
    /// Базовый класс для загрузчиков ассетов
    /// </summary>
    public abstract class ResourceLoaderBase
    {
        public IFileProvider FileProvider { get; private set; }

        public IFileCache FileCache { get; private set; }

        /// <summary>
        /// Read through FileCache on each access, so it always follows that cache's own name
        /// provider.
        /// </summary>
        protected IFileCacheNameProvider FileCacheNameProvider
        {
            get { return FileCache.FileCacheNameProvider; }
        }

        protected ResourceLoaderBase(
            IFileProvider fileProvider,
            IFileCache fileCache
            )
        {
            FileProvider = fileProvider;
            FileCache = fileCache;
        }
    }
}
