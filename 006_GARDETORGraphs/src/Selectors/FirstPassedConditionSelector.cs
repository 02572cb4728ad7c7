/*
 * Picks the first transition, in insertion order, whose condition passes. Example: if conditions
 * are [false, true, true], the second transition is returned and the third is never checked. When
 * none passes, or the holder is null, it returns null, which ends the crawl.
 */
namespace GARDETOR.Graphs.Selectors
{
    public class FirstPassedConditionSelector: ISelector
    {
        public Transition ChooseOne(TransitionsHolder holder)
        {
            if (holder == null)
                return null;

            var transitions = holder.GetTransitionsList();
            int transitionsCount = transitions.Count;

            for (int i = 0; i < transitionsCount; i++)
            {
                var transition = transitions[i];
                // Check wraps a throwing condition in GraphException, which ends this loop early.
                if (transition.Check())
                {
                    return transition;
                }
            }

            return null;
        }
    }
}
