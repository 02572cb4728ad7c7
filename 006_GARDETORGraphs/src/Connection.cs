/*
 * The outgoing side of a node: a set of transitions plus the selector that picks which one to
 * take.
 */
using GARDETOR.Graphs.Selectors;

namespace GARDETOR.Graphs
{
    public class Connection
    {
        public ISelector Selector { get; set; }

        public TransitionsHolder Transitions { get; }

        public Connection()
        {
            Transitions = new TransitionsHolder();
        }

        public Transition ChooseNext()
        {
            // With no transitions there is nothing to pick. Null tells the crawler the graph ends
            // here.
            if (Transitions.Count == 0)
                return null;

            // Uses the first-passing-condition selector if none was set, and keeps it for later
            // calls.
            if (Selector == null)
                Selector = new FirstPassedConditionSelector();

            return Selector.ChooseOne(Transitions);
        }
    }
}
