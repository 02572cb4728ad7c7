/*
 * One card in the daily-quests grid, in one of three modes: a bound task with progress and finish
 * and cancel buttons, a countdown to the next quests, or an empty slot. Each mode setter first
 * resets the shared state, the bound task and the countdown target, which the owning window reads
 * to tell empty slots from countdown cards. Update ticks the countdown against server time, and
 * button clicks send cancel or finish commands for the bound task.
 */
using System;
using UnityEngine;

#pragma warning disable 0108
#pragma warning disable 1591

public partial class DailyQuestEntry : PlainCacheWidget {
    [Header("Content")]
    public UIWidget QuestContent;
    public UILabel Description;
    public UILabel Counter;
    public UIProgressBar Progress;
    public UITexture Icon;
    public Vector2 IconMaxSize;
    public UIButton CancelButton;
    public UIButton FinishButton;
    public UILabel FinishLabel;
    public UIAnimationController AnimationController;

    [Header("Countdown")]
    public UIWidget CountdownContent;
    public UILabel Countdown;

    [Header("Colors")] 
    public UIWidget MainRecolorTarget;
    public UIWidget SecondaryRecolorTarget;
    public Color NormalMainColor;
    public Color NormalSecondaryColor;
    public Color FinishMainColor;
    public Color FinishSecondaryColor;


    /// <summary>
    /// Non-null only in task mode; the window matches it by id when rebinding a refreshed task
    /// list.
    /// </summary>
    public UserTaskData BoundUserTask { get; private set; }
    /// <summary>
    /// Server timestamp the countdown runs to; zero means no countdown, which the window treats as
    /// a free slot.
    /// </summary>
    public double NextUpdateTimer { get; private set; }

    private EventDelegate _cancelDelegate;
    private EventDelegate _finishDelegate;

    void Awake() {
        if (CancelButton != null) {
            _cancelDelegate = new EventDelegate(OnCancelClick);
            EventDelegate.Set(CancelButton.onClick, _cancelDelegate);
        }

        if (FinishButton != null) {
            _finishDelegate = new EventDelegate(OnFinishClick);
            EventDelegate.Set(FinishButton.onClick, _finishDelegate);
        }
    }

    /// <summary>
    /// Called by every mode setter so nothing from the previous mode survives. For example,
    /// switching a countdown card to a task sets the timer to 0 and stops Update from touching the
    /// label.
    /// </summary>
    void Clear() {
        BoundUserTask = null;
        NextUpdateTimer = 0;
    }

    void OnDestroy() {
        Clear();
    }

    public void SetTask(UserTaskData userTaskData, bool isAlpha) {
        Clear();

        UIHelpers.SetVisible(QuestContent, true);
        UIHelpers.SetVisible(CountdownContent, false);
        
        BoundUserTask = userTaskData;
        RefreshButtons();
        
        evbenia.ImageLoader.SetImage(Icon, userTaskData.UserTask.prizeIconAsset, true, true, IconMaxSize);
        
        // The digit prefix orders cards as task, countdown, empty when the grid sorts
        // alphabetically by name.
        transform.name = "0_DailyQuestPrefab_Clone";
    }

    public void SetTimer(double timer) {
        Clear();

        UIHelpers.SetVisible(QuestContent, false);
        UIHelpers.SetVisible(CountdownContent, true);
        UIHelpers.SetVisible(Countdown, true);

        NextUpdateTimer = timer;
        transform.name = "1_DailyQuestPrefab_Clone";
    }

    public void SetEmpty() {
        Clear();

        UIHelpers.SetVisible(QuestContent, false);
        UIHelpers.SetVisible(CountdownContent, true);
        UIHelpers.SetVisible(Countdown, false);
        transform.name = "2_DailyQuestPrefab_Clone";
    }

    public void RefreshButtons() {
        if (BoundUserTask == null) {
            return;
        }

        var activeGoal = BoundUserTask.ActiveGoal;
        if (activeGoal != null) {
            Progress.alpha = 1;
            Progress.value = activeGoal.Progress;
            Counter.text = activeGoal.HintText;
            Description.text = activeGoal.UserTaskGoal.description;
        }
        else {
            Progress.alpha = 0;
            Counter.text = null;
            Description.text = BoundUserTask.UserTask.assignedText;
        }

        // Finishing and canceling each need the lobby screen to be active as well as the task
        // allowing it; the window re-runs this on user attribute updates.
        var isFinishAvailable = BoundUserTask.IsFinishable && LobbyScreen.Get.isActiveScreen;
        if (FinishButton != null) {
            FinishButton.isEnabled = isFinishAvailable;
        }

        if (FinishLabel != null) {
            FinishLabel.text = Lang.Text("window.daily_quests.turn_alpha");
        }

        if (MainRecolorTarget != null && SecondaryRecolorTarget != null) {
            if (isFinishAvailable) {
                MainRecolorTarget.color = FinishMainColor;
                SecondaryRecolorTarget.color = FinishSecondaryColor;
            }
            else {
                MainRecolorTarget.color = NormalMainColor;
                SecondaryRecolorTarget.color = NormalSecondaryColor;
            }
        }

        // This overrides the alpha set above: the bar is hidden whenever finishing is available
        // and shown otherwise, whether or not a goal is active.
        Progress.alpha = isFinishAvailable ? 0 : 1;

        var isCancelAvailable = BoundUserTask.IsCancelable && LobbyScreen.Get.isActiveScreen;
        if (CancelButton != null) {
            CancelButton.isEnabled = isCancelAvailable;
        }
    }

    private void OnCancelClick() {
        // The confirmation dialog appears only until the first cancel; after that the flag sends
        // cancels straight through.
        if (!CustomDataController.Get.DidCancelDaily) {
            BasicInfoWindow.ShowTwo(
                Lang.Text("window.daily_quests.cancel_title"),
                Lang.Text("window.daily_quests.cancel_text"),
                Lang.Text("window.infoWindow.okButton"),
                OnCancelClickHelper,
                Lang.Text("window.infoWindow.cancelButton"),
                null,
                true,
                true
            );
        }

        else {
            OnCancelClickHelper();
        }
    }

    private void OnCancelClickHelper() {
        if (!CustomDataController.Get.DidCancelDaily) {
            CustomDataController.Get.DidCancelDaily = true;
        }

        CancelTaskCmd.PrepareAndSend(BoundUserTask);
        // Disabling the button blocks repeat sends until RefreshButtons enables it again.
        CancelButton.isEnabled = false;
    }

    private void OnFinishClick() {
        new FinishTaskLuasrvCommand(BoundUserTask.tplId).PrepareAndSend();
        FinishButton.isEnabled = false;
    }

    void Update() {
        if (NextUpdateTimer > 0) {
            // Example: a target of 1000 with server time 940 gives 60 to format. Once the
            // difference turns negative, the timer drops to 0, the label hides and the card counts
            // as empty for the window.
            var delta = NextUpdateTimer - Utils.TimestampServer();
            if (delta < 0f) {
                NextUpdateTimer = 0;
                UIHelpers.SetVisible(Countdown, false);
            }
            else {
                Countdown.text = Lang.Format("window.daily_quests.countdown", Utils.TimeToString(delta));
            }
        }
    }
}
