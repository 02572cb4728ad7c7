/*
 * Binds tasks to the FixedUpdate runner hosted on the object named below.
 */
namespace GARDETOR.RoutineWork.Tasks.Factories
{
    public class FixedUpdateTaskFactory : TaskFactoryBase<FixedUpdateRoutineRunner>
    {
        protected override string GetObjectName()
        {
            return "RoutineRunner_FixedUpdate";
        }
    }
}
