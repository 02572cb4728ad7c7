/*
 * A guard that decides whether a transition may be taken.
 */
namespace GARDETOR.Graphs
{
    public interface ICondition
    {
        bool CanPass();
    }
}
