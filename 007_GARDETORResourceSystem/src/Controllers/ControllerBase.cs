/*
 * Abstract base that gives derived controllers protected access to one ResourceStorage.
 */
namespace GARDETOR.ResourceSystem.Controllers
{
    public abstract class ControllerBase
    {
        protected ResourceStorage Storage { get; private set; }

        protected ControllerBase(ResourceStorage storage)
        {
            Storage = storage;
        }
    }
}
