/*
 * Contract for tracking reserved and free space; CanReserve also reports the current free space
 * through its out parameter.
 */
namespace GARDETOR.ResourceSystem.Controllers
{
    public interface IStorageSpaceController
    {
        long ReservedSpace { get; }
        long FreeSpace { get; }

        bool CanReserve(long requiredSpace, out long freeSpace);
        void Reserve(long space);
        void Free(long space);
        void Clear();
    }
}
