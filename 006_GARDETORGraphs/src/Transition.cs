/*
 * Base for a directed edge between two nodes with an optional condition. Check evaluates the
 * condition and wraps any error with the edge's endpoints. TryCreateNextRequest needs To to be
 * set, re-checks the condition, and only then has the subclass prepare the target node's request.
 * This is how the next node gets input from the previous one or from the blackboard. The crawler
 * calls the two in that order, so the condition runs twice per move.
 */
using GARDETOR.Common;
using GARDETOR.Graphs.Exceptions;
using GARDETOR.Graphs.Nodes;
using System;

namespace GARDETOR.Graphs
{
    public abstract class Transition
    {
        public INode From { get; set; }
        public INode To { get; set; }

        /// <summary>
        /// If null condition is always true
        /// </summary>
        public ICondition Condition { get; protected set; }

        /// <summary>
        /// Subclasses call PrepareNewRequest on their target here, with or without data.
        /// </summary>
        protected abstract void CreateRequest();

        /// <summary>
        /// Checks conditions and returns its value
        /// </summary>
        public bool Check()
        {
            if (Condition == null)
                return true;

            try { return Condition.CanPass(); }
            catch (Exception ex) 
            { 
                // The message uses From and To's ToString, not their names.
                throw new GraphException($"While checking transition between nodes {From} and {To} appeared an exception.", ex); 
            }
        }

        /// <summary>
        /// Checks conditions and prepare next node.
        /// </summary>
        public bool TryCreateNextRequest()
        {
            const string nextNodeIsEmptyError = "Transition can't prepare next node, becaust it wasn't set";
            // Thrown before the condition is checked, so a missing target is reported even when
            // the condition would fail.
            if (To == null)
                throw new InvalidOperationException(nextNodeIsEmptyError);

            if (!Check())
                return false;

            CreateRequest();
            return true;
        }

        public override string ToString()
        {
            var toString = $"Transition {GetType().GetFriendlyName()} between" +
                $" {(From == null ? "\"From\" is empty" : $"\"{From.Name}\"")}" +
                $" and \"{(To == null ? "\"To\" is empty" : $"\"{To.Name}\"")}." +
                $" Condition is {(Condition == null ? "empty" : "not empty")}";

            return toString;
        }
    }
}
