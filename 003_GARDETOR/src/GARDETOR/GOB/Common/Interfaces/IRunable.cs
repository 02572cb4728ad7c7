/*
 * Start and stop contract with an IsStarted flag.
 */
namespace GARDETOR.GOB.Common.Interfaces
{
    public interface IRunable
    {
        bool IsStarted { get; }
        void Start();
        void Stop();
    }
}
