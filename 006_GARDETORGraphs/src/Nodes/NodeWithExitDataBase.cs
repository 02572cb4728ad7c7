/*
 * Shared base for nodes with a typed result. It holds ExitData and offers three ways to link to a
 * next node. A target that takes the same type receives ExitData directly. A target without input
 * ignores it. A converter maps ExitData to the target's input type. Transitions read ExitData when
 * they prepare the next request, which is after this node's request has finished.
 */
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Graphs.Conditions;
using GARDETOR.Graphs.Transitions;
using System;

namespace GARDETOR.Graphs.Nodes
{
    public abstract class NodeWithExitDataBase<TBlackboard, TExitData> : NodeBase<TBlackboard>, INodeWithExitData<TExitData>
    {
        public NodeWithExitDataBase(string name, TBlackboard blackboard) : base(name, blackboard)
        {
        }

        /// <summary>
        /// Set by subclasses only when their request succeeds.
        /// </summary>
        public TExitData ExitData { get; protected set; }

        public TransitionWithEnterData<TExitData, TBlackboard> AddTransition(INodeWithEnterData<TExitData> node)
        {
            var transition = new TransitionWithEnterData<TExitData, TBlackboard>(this, node, Blackboard)
            {
                To = node
            };
            
            // Each call creates a new transition object, so the holder's duplicate check never
            // drops it, and linking the same node twice adds two transitions.
            Connect.Transitions.Add(transition);
            return transition;
        }

        /// <summary>
        /// Uses the same transition type, but the target is prepared without data. The ExitData is
        /// still available to SetCondition's two-argument form.
        /// </summary>
        public TransitionWithEnterData<TExitData, TBlackboard> AddTransition(INodeWithoutEnterData node)
        {
            var transition = new TransitionWithEnterData<TExitData, TBlackboard>(this, node, Blackboard);
            Connect.Transitions.Add(transition);
            return transition;
        }

        /// <summary>
        /// Example: with converter x =&gt; x.Length and ExitData "abc", the target is prepared with
        /// 3.
        /// </summary>
        public TransitionWithConverter<TExitData, TBlackboard, TConverted> AddTransition<TConverted>(INodeWithEnterData<TConverted> node,
            Func<TExitData, TConverted> converter)
        {
            var transition = new TransitionWithConverter<TExitData, TBlackboard, TConverted>(this, node, Blackboard, converter);
            Connect.Transitions.Add(transition);
            return transition;
        }
    }
}
