/*
 * Reports two kinds of change to subscribers while Active is true. Turning Active on records each
 * spinner's completion value and subscribes to the global events-updated and
 * user-attribute-updated events. Turning it off unsubscribes from both. An events update is passed
 * straight on as availability advice. An attribute update re-reads every spinner's completion and
 * raises completion advice once for each spinner whose value differs from the recorded one.
 */
using System;
using System.Collections.Generic;
using PrideRen.EventModel;

namespace Controllers.Spinner
{
    /// <summary>
    /// While active, tells when the wheels on offer may have changed (the user's events changed) and
    /// when a wheel was completed or its completion collected (its attribute changed).
    /// </summary>
    public class SpinningWheelChangesTrackingAdviser
    {
        /// <summary>
        /// Last seen completion value for each spinner id. It is the baseline that
        /// HandleUserAttrUpdated compares against, and it is refilled on every activation.
        /// </summary>
        private readonly Dictionary<int, int> _completion = new Dictionary<int, int>();
        private bool _active;

        public event Action AvailabilityAdviceTriggered;

        public event Action<Spinners> CompletionAndCollectionAdviceTriggered;

        public bool Active
        {
            get { return _active; }
            set
            {
                // Setting the current value again returns here, so the handlers are never
                // subscribed twice.
                if (_active == value)
                {
                    return;
                }
                _active = value;
                if (_active)
                {
                    // Clearing first means a spinner that has left the content keeps no stale
                    // baseline.
                    _completion.Clear();
                    foreach (Spinners spinner in ContentMap.Instance.spinners.GetObjects())
                    {
                        _completion[spinner.id] = Completion(spinner);
                    }
                    GlobalEvents.GetEvent<UpdateNewEvents>().Subscribe(HandleEventsUpdated);
                    GlobalEvents.GetEvent<UpdateUserAttrEvent>().Subscribe(HandleUserAttrUpdated);
                }
                else
                {
                    GlobalEvents.GetEvent<UpdateNewEvents>().Unsubscribe(HandleEventsUpdated);
                    GlobalEvents.GetEvent<UpdateUserAttrEvent>().Unsubscribe(HandleUserAttrUpdated);
                }
            }
        }

        private static int Completion(Spinners spinner)
        {
            // A spinner without an attribute name counts as 0; otherwise the user's attribute
            // value is used, or 0 when the user lacks it.
            return string.IsNullOrEmpty(spinner.finishedSpinnerAtr) ? 0 : UserStorage.Get.CurrentUser.GetAttributeOr(spinner.finishedSpinnerAtr, 0);
        }

        private void HandleEventsUpdated()
        {
            if (AvailabilityAdviceTriggered != null)
            {
                AvailabilityAdviceTriggered();
            }
        }

        private void HandleUserAttrUpdated(UserData user)
        {
            foreach (Spinners spinner in ContentMap.Instance.spinners.GetObjects())
            {
                int completion = Completion(spinner);
                int known;
                // A spinner missing from the snapshot leaves known at 0. A new spinner at
                // completion 0 raises nothing, while one already at 3 raises advice.
                _completion.TryGetValue(spinner.id, out known);
                // The baseline is updated even when nobody listens, so a later subscriber sees
                // only changes made after this point.
                _completion[spinner.id] = completion;
                if (completion != known && CompletionAndCollectionAdviceTriggered != null)
                {
                    CompletionAndCollectionAdviceTriggered(spinner);
                }
            }
        }
    }
}
