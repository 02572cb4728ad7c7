namespace PrideRen.EventModel
{
    /// <summary>
    /// Runs one subscriber for one publish, with or without a payload.
    /// </summary>
    public interface IExecutionStrategy
    {
        void Execute(object arg);

        void Execute();
    }
}
