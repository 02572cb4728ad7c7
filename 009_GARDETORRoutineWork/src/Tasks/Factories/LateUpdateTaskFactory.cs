/*
 * Binds tasks to the LateUpdate runner hosted on the object named below.
 */
namespace GARDETOR.RoutineWork.Tasks.Factories
{
    public class LateUpdateTaskFactory : TaskFactoryBase<LateUpdateRoutineRunner>
    {
        protected override string GetObjectName()
        {
            return "RoutineRunner_LateUpdate";
        }
    }
}
