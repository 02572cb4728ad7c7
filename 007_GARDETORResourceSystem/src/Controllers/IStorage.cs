/*
 * Contract for any storage that can report its available space as a long.
 */
namespace GARDETOR.ResourceSystem.Controllers
{
    public interface IStorage
    {
        long GetAvailableSpace();
    }
}
