/*
 * Runs the event fair tab: a carousel of the spinning wheels that are currently available,
 * optionally led by an event shop chest, kept in sync with changes reported by a tracking adviser.
 * Showing the tab calls Init and then ReloadSpinners. Hiding it calls Deinit, which frees the
 * carousel, drops the cached wheels and detaches the adviser. Availability advice rebuilds the
 * whole list, while completion and collection advice only refreshes the matching widget. The last
 * spinner the player selected is remembered, so a reload scrolls back to it.
 */
using System.Collections.Generic;
using System.Linq;
using Controllers.Spinner;
using PrideRen;
using GARDETOR.GOB.Store;
using UnityEngine;

namespace GARDETOR.GOB.UI.Spinner
{
    public class EventFairTabContnent : TabContent
    {
        /// <summary>
        /// Caches the wheels created by the factory, keyed by id, so that reloads reuse them; it is
        /// cleared in Deinit.
        /// </summary>
        private readonly Dictionary<int, SpinningWheel> _spinningWheelsById = new Dictionary<int, SpinningWheel>();
        private readonly SpinningWheelChangesTrackingAdviser _changesTrackerAdviser = new SpinningWheelChangesTrackingAdviser();

        [SerializeField]
        private EventSpinnerCarousel spinnerCarousel = null;

        [SerializeField]
        private UILabel spinnerLabel = null;

        /// <summary>
        /// Id of the spinner last selected in the carousel, or -1 when none is remembered or a
        /// chest was selected.
        /// </summary>
        private int lastWatchedSpinnerId = -1;

        public override void SetVisible(bool visible)
        {
            base.SetVisible(visible);

            if (visible)
            {
                this.Init();
                this.ReloadSpinners();
            }
            else
            {
                this.Deinit();
            }
        }

        public override void Init()
        {
            // EventTab already ran Init when it loaded the content, so the first show finds it done.
            if (_changesTrackerAdviser.Active)
            {
                return;
            }
            spinnerCarousel.Allocate();

            // The adviser is marked active before the handlers are added, and the early return
            // above relies on this flag to avoid subscribing twice.
            _changesTrackerAdviser.Active = true;
            _changesTrackerAdviser.AvailabilityAdviceTriggered += UpdateSpinningWheelAvailableStatus;
            _changesTrackerAdviser.CompletionAndCollectionAdviceTriggered += this.UpdateSpinningWheelStatus;

            spinnerLabel.text = Lang.Text("window.event.main.spinner.title");
        }

        public override void Deinit()
        {
            spinnerCarousel.Deallocate();
            _spinningWheelsById.Clear();

            _changesTrackerAdviser.Active = false;
            _changesTrackerAdviser.AvailabilityAdviceTriggered -= UpdateSpinningWheelAvailableStatus;
            _changesTrackerAdviser.CompletionAndCollectionAdviceTriggered -= this.UpdateSpinningWheelStatus;
        }

        private void ReloadSpinners()
        {
            var spinningWheelFactory = new DefaultSpinningWheelFactory();
            var availibleSpinners = new List<SpinningWheel>();
            foreach (var spinnerData in ContentMap.Instance.spinners.GetObjects())
            {
                SpinningWheel spinnerCandidate = null;
                if (_spinningWheelsById.ContainsKey(spinnerData.id))
                {
                    spinnerCandidate = _spinningWheelsById[spinnerData.id];
                }
                else
                {
                    spinnerCandidate = spinningWheelFactory.Create(spinnerData);

                    // Spinners the factory cannot create are skipped and never cached, so they are
                    // tried again on the next reload.
                    if (spinnerCandidate == null)
                    {
                        continue;
                    }

                    _spinningWheelsById[spinnerCandidate.Id] = spinnerCandidate;
                }

                if (spinnerCandidate.IsAvailable() == false)
                {
                    continue;
                }

                availibleSpinners.Add(spinnerCandidate);
            }

            // Returns before touching the carousel, so it is never reloaded with an empty list.
            if(availibleSpinners.Count == 0)
            {
                Logs.Add("[Event] Spinner tab shouldn`t be visible, if no visible spinners are available", LoggerLevel.WARNING);
                return;
            }

            // Sort order puts spinners that can spin first, then completed ones ahead of
            // incomplete ones, then ascending Order. For example, a spinnable wheel with Order 5
            // comes before a non-spinnable one with Order 1.
            availibleSpinners.Sort((s1, s2) =>
            {
                int sortingResult = s1.CanSpin().CompareTo(s2.CanSpin());
                if (sortingResult != 0)
                {
                    return -sortingResult;
                }

                sortingResult = s1.IsCompleted().CompareTo(s2.IsCompleted());
                if (sortingResult != 0)
                {
                    return -sortingResult;
                }

                return s1.Order.CompareTo(s2.Order);
            });

            // If the remembered spinner is no longer available, the first sorted spinner becomes
            // the target and the remembered id is reset.
            var targetSpinnerIndex = availibleSpinners.FindIndex(s => s.Id == lastWatchedSpinnerId);
            if (targetSpinnerIndex < 0)
            {
                targetSpinnerIndex = 0;
                lastWatchedSpinnerId = -1;
            }

            var contentList = availibleSpinners.Select(spinner => new EventSpinnerPreviewMetaItem(spinner, OnSpinnerSelected)).ToList<IMetaContentData>();

            // The target is picked before the chest is inserted, so inserting at index 0 does not
            // change which item it refers to.
            var targetSpinner = contentList[targetSpinnerIndex];

            var eventDecorations = GameEventsController.Get.Decorations;

            // Only the first id in eventShopChests is shown. Whether any chest id exists also
            // decides which carousel reload mode is used.
            bool noLeftBlankSpace = eventDecorations.eventShopChests != null && eventDecorations.eventShopChests.Count > 0;
            if (noLeftBlankSpace)
            {
                int chestID = eventDecorations.eventShopChests[0];
                var storeItem = ContentMap.Instance.storeItemsStorage.GetObjectByKey(chestID);
                contentList.Insert(0, new EventChestPreviewMetaItem(new MetaItem(storeItem), OnChestSelected));
            }

            ReloadCarousel(contentList, targetSpinner, noLeftBlankSpace);
        }

        private void OnSpinnerSelected(SpinnerPreviewWidget widget)
        {
            lastWatchedSpinnerId = widget.Spinner.Id;
        }

        private void OnChestSelected(SpinnerPreviewWidget widget)
        {
            lastWatchedSpinnerId = -1;
            var params_ = new HalloStoreWindowParams(new EventChestViewModel(Lang.Text("event.store.chest")), true);
            HalloStoreWindow.Show(params_);
        }

        private void UpdateSpinningWheelStatus(Spinners spinnerContentData)
        {
            // Searches the live carousel widgets for the one showing this spinner; widgets that
            // are not spinner widgets, such as the chest, never match.
            var targetWidget = spinnerCarousel.ContainerList.Find(scb => {
                var spinnerWidget = scb as SpinnerPreviewWidget;
                if (spinnerWidget.IsSpinnerWidget)
                {
                    return spinnerWidget.Spinner.Id == spinnerContentData.id;
                }

                return false;
            });

            if (targetWidget != null)
            {
                (targetWidget as SpinnerPreviewWidget).UpdateState();
            }
        }

        private void UpdateSpinningWheelAvailableStatus()
        {
            this.ReloadSpinners();
        }

        private void ReloadCarousel(List<IMetaContentData> contentList, IMetaContentData target, bool noLeftBlankSpace)
        {
            if (noLeftBlankSpace)
            {
                spinnerCarousel.ReloadWithoutLeftBlankSpace(contentList, target);
            } else
            {
                spinnerCarousel.Reload(contentList, target);
            }
        }
    }
}
