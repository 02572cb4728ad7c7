namespace GARDETOR.RoutineWork.Tasks.Factories
{
    public class UpdateTaskFactory : TaskFactoryBase<UpdateRoutineRunner>
    {
        protected override string GetObjectName()
        {
            // This name is the key used to find or create the shared Update runner object.
            return "RoutineRunner_Update";
        }
    }
}
