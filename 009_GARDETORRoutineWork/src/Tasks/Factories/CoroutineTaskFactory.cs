/*
 * Binds tasks to the coroutine runner hosted on the object named below.
 */
namespace GARDETOR.RoutineWork.Tasks.Factories
{
    public class CoroutineTaskFactory : TaskFactoryBase<CoroutineRunner>
    {
        protected override string GetObjectName()
        {
            return "[RoutineRunner_Coroutine]";
        }
    }
}
