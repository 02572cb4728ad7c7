/*
 * An ordered list of a connection's transitions. Order matters because selectors scan them front
 * to back.
 */
using System.Collections.Generic;

namespace GARDETOR.Graphs
{
    public class TransitionsHolder
    {
        private List<Transition> _transitions;

        public TransitionsHolder()
        {
            _transitions = new List<Transition>();
        }

        /// <summary>
        /// Returns the live list. Adding through it skips the duplicate check in Add.
        /// </summary>
        public List<Transition> GetTransitionsList()
        {
            return _transitions;
        }

        public int Count { get { return _transitions.Count; } }

        public void Add(Transition transition)
        {
            // Transition does not override Equals, so only the same instance counts as a
            // duplicate.
            if (_transitions.Contains(transition))
                return;

            _transitions.Add(transition);
        }
    }
}
