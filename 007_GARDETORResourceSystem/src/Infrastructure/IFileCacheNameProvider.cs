/*
 * Contract for turning urls into file cache keys and for adding a uint ux to paths or reading it
 * back.
 */
namespace GARDETOR.ResourceSystem.Infrastructure
{
    public interface IFileCacheNameProvider
    {
        string GetFileCacheKey(string url);
        string CompleteWithUx(string key, uint ux);
        uint GetUx(string path, uint defaultValue = 1);
        string GetPathWithoutUx(string path);
    }
}
