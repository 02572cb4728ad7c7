/*
 * Full-screen window listing daily quests in a fixed number of grid slots, plus a separate alpha
 * quest card. Each show builds the slots empty. RefreshQuests then maps the user's daily tasks
 * onto them: tasks stay in the slots they already hold, new tasks fill free slots, and a countdown
 * card is placed when the daily-quests event is present. Task list updates trigger a full refresh,
 * while user attribute updates only re-evaluate buttons; both subscriptions live between OnShow
 * and OnHide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideRen.EventModel;
using evbenia;
using evbenia.UI;

#pragma warning disable 0108
#pragma warning disable 1591

public partial class DailyQuestsWindow : BaseWindow {
    [Header("Top")]
    public UILabel BackLabel;
    public UIButton BackButton;

    [Header("Content")] 
    public DailyQuestEntry DailyQuestPrefab;
    public UIGrid DailyQuestGrid;
    public DailyQuestEntry AlphaQuestEntry;

    public UIAnimationController QuestAnimationWrapper;

    private PlainGameObjectCache<DailyQuestEntry> _questItemCache;
    private List<DailyQuestEntry> _questItemList;

    public override int type {
        get { return windowType; }
    }

    public static int windowType = windowTypesHash.GetHash("DailyQuestsWindow");

    public static void Show(DailyQuestsWindowParams showParams = null) {
        // Only one instance is shown, and windows of types other than the lobby are hidden first.
        if (WindowManager.Get.HasWindow(windowType)) {
            return;
        }

        WindowManager.Get.HideWindowsOfOtherTypes(LobbyWindow.windowType);

        var settings = Create("DailyQuestsWindow", windowType);
        settings.NeedFader = false;
        settings.IsFullScreen = true;
        settings.AllowTouchOutside = true;
        settings.Show(showParams);
    }

    protected override void OnShow() {
        base.OnShow();

        Init();
        GlobalEvents.GetEvent<LobbyHeroVisibilityEvent>().Publish(false);

        GlobalEvents.GetEvent<UserTaskListUpdatedEvent>().Subscribe(OnUserTaskListUpdatedEvent);
        GlobalEvents.GetEvent<UpdateUserAttrEvent>().Subscribe(OnUpdateUserAttrEvent);
    }

    protected override void OnHide(bool forced) {
        CustomDataController.Get.MarkAllDailies();
        GlobalEvents.GetEvent<LobbyHeroVisibilityEvent>().Publish(true);

        // Unsubscribing must mirror OnShow exactly; otherwise handlers keep firing on a hidden
        // window and the next show subscribes them again.
        GlobalEvents.GetEvent<UserTaskListUpdatedEvent>().Unsubscribe(OnUserTaskListUpdatedEvent);
        GlobalEvents.GetEvent<UpdateUserAttrEvent>().Unsubscribe(OnUpdateUserAttrEvent);
        base.OnHide(forced);
    }

    void OnUpdateUserAttrEvent(UserData userData) {
        // Buttons are re-evaluated on the cache's released entries and on the alpha card, without
        // rebinding any task.
        var itemsActive = _questItemCache.GetReleasedItems();
        for (int i = 0, imax = itemsActive.Count; i < imax; ++i) {
            itemsActive[i].RefreshButtons();
        }

        AlphaQuestEntry.RefreshButtons();
    }

    void OnUserTaskListUpdatedEvent() {
        RefreshQuests();
    }

    protected void Init() {
        _questItemCache = new PlainGameObjectCache<DailyQuestEntry>(DailyQuestGrid.gameObject,
            DailyQuestPrefab.gameObject,
            3,
            (DailyQuestEntry elem) => {
                QuestAnimationWrapper.AddChild(elem.AnimationController);
            }
        );
        _questItemCache.SetupSorting(DailyQuestGrid);

        _questItemList = new List<DailyQuestEntry>();
        // One slot per allowed daily quest. Order records the slot index, and every slot starts
        // empty, so its timer is 0.
        var questSlotCount = ContentMap.Get.settings.Value.dailyQuestsLimit;
        for (int i = 0; i < questSlotCount; ++i) {
            var questElem = _questItemCache.Get();
            questElem.Order = i;
            questElem.SetEmpty();
            _questItemList.Add(questElem);
        }

        DailyQuestGrid.sorting = UIGrid.Sorting.Alphabetic;
        DailyQuestGrid.Reposition();

        RefreshQuests();
        QuestAnimationWrapper.PlayState(UIAnimationState.UIAnimationStates.OnWindowShow);

        BackLabel.text = Lang.Text("window.lobby.btn.quests");
        EventDelegate.Add(BackButton.onClick, TryHide);
    }


    /// <summary>
    /// Prefers the first slot with neither a task nor a countdown. Failing that, it returns the
    /// last countdown slot, or null if every slot holds a task. Example: slots [task, countdown,
    /// empty] yield the third, and [task, countdown] yield the second.
    /// </summary>
    private DailyQuestEntry GetEmptyQuestEntry() {
        DailyQuestEntry backupQuestEntry = null;
        for (int i = 0, imax = _questItemList.Count; i < imax; ++i) {
            if (_questItemList[i].BoundUserTask != null) {
                continue;
            }

            if (_questItemList[i].NextUpdateTimer == 0) {
                return _questItemList[i];
            }

            backupQuestEntry = _questItemList[i];
        }

        return backupQuestEntry;
    }

    /// <summary>
    /// Finds the countdown card: the first slot with no task and a nonzero timer.
    /// </summary>
    private DailyQuestEntry GetQuestAnnounceCard() {
        for (int i = 0, imax = _questItemList.Count; i < imax; ++i) {
            if (_questItemList[i].BoundUserTask == null && _questItemList[i].NextUpdateTimer != 0) {
                return _questItemList[i];
            }
        }

        return null;
    }

    private void RefreshQuests() {
        var nextEvent = UserEventStorage.Get.GetObjectByKey(ContentMap.Get.settings.Value.dailyQuestsEvent);

        var questList = UserTaskStorage.Get.GetDailyQuests();
        UserTaskData alphaTask = null;
        List<UserTaskData> regularTasks = new List<UserTaskData>();
        // If several alpha tasks arrive, the last one wins.
        for (int i = 0, imax = questList.Count; i < imax; ++i) {
            UserTaskData userTask = questList[i];
            if (userTask.UserTask.TaskType.isAlpha) {
                alphaTask = userTask;
                continue;
            }

            regularTasks.Add(userTask);
        }

        // Pass one keeps existing tasks in place. A slot whose task id is still present is rebound
        // to the fresh data, and that task is removed from the list so it isn't placed twice. A
        // slot whose task vanished is emptied and animated.
        for (int i = 0, imax = _questItemList.Count; i < imax; ++i) {
            if (_questItemList[i].BoundUserTask == null) {
                continue;
            }

            bool wasSearched = false;
            for (int j = 0, jmax = regularTasks.Count; j < jmax; ++j) {
                if (_questItemList[i].BoundUserTask.id == regularTasks[j].id) {
                    _questItemList[i].SetTask(regularTasks[j], false);
                    regularTasks.RemoveAt(j);
                    wasSearched = true;
                    break;
                }
            }

            if (!wasSearched) {
                _questItemList[i].SetEmpty();
                _questItemList[i].AnimationController.PlayState(UIAnimationState.UIAnimationStates.OnElementShow);
            }
        }

        // Remaining tasks are new and go to free slots. GetEmptyQuestEntry can hand back the
        // countdown card, which then becomes a task; a task that finds no slot is not shown.
        for (int i = 0, imax = regularTasks.Count; i < imax; ++i) {
            var targetQuest = GetEmptyQuestEntry();
            if (targetQuest != null) {
                targetQuest.SetTask(regularTasks[i], false);
                targetQuest.AnimationController.PlayState(UIAnimationState.UIAnimationStates.OnElementShow);
            }
        }

        // An existing countdown card is just retimed, without animation; otherwise a free slot
        // becomes the card and plays the show animation. Without the event, any countdown card is
        // emptied.
        if (nextEvent != null) {
            var targetQuest = GetQuestAnnounceCard();
            bool alreadyAvailable = targetQuest != null;
            if (targetQuest == null) {
                targetQuest = GetEmptyQuestEntry();
            }

            if (targetQuest != null) {
                targetQuest.SetTimer(nextEvent.ExpireTime());
                if (!alreadyAvailable) {
                    targetQuest.AnimationController.PlayState(UIAnimationState.UIAnimationStates.OnElementShow);
                }
            }
        }
        else {
            var targetQuest = GetQuestAnnounceCard();
            if (targetQuest != null) {
                targetQuest.SetEmpty();
            }
        }

        regularTasks.Clear();

        if (alphaTask != null) {
            AlphaQuestEntry.SetTask(alphaTask, true);
        }
        else {
            AlphaQuestEntry.SetEmpty();
        }
    }
}
