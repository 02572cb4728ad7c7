/*
 * A strategy that picks one transition out of a holder, or null.
 */
namespace GARDETOR.Graphs
{
    public interface ISelector
    {
        Transition ChooseOne(TransitionsHolder holder);
    }
}
