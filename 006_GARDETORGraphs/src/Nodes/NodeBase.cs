/*
 * A base for node types: it adds a blackboard, set at construction, for subclasses to build
 * requests from.
 */
namespace GARDETOR.Graphs.Nodes
{
    public class NodeBase<TBlackboard>: Node
    {
        protected TBlackboard Blackboard { get; private set; }

        public NodeBase(string name, TBlackboard blackboard)
            : base(name)
        {
            Blackboard = blackboard;
        }
    }
}
