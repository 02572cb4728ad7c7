/*
 * Runs a modal chest window in two phases: Open, where a chest item waits to be opened (or opens
 * at once), and View, where the rewards are shown one at a time. The static Show overloads either
 * pass a reward to a window that is already shown or load a new one with ChestRoyaleWindowParams.
 * OnShow picks the phase from whichever param is set, and InitChest spawns the chest prefab. From
 * then on, the chest's ReadyOpenEvent and ReadyTakeEvent, together with alpha tweens that run a
 * one-shot callback when they end, move the flow forward. FallthroughProxy's click action is
 * swapped at each step to skip, save or advance. When the reward queue runs out, Close either
 * restarts with the next chest in endless mode or hides the window.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using evbenia.UI;
using static ElmenexHelpers;

public class ChestRoyaleWindowParams : BaseWindowShowParams
{
    /// <summary>
    /// OnShow tests RewardMessage before RewardEntry and ChestItems, so this constructor always
    /// starts the window in the View phase.
    /// </summary>
    public ChestRoyaleWindowParams(ChatMessageVO rewardMessage)
    {
        DoOpen = true;
        IsEndless = false;
        RewardMessage = rewardMessage;
    }

    /// <summary>
    /// Rewards already listed (an instant roll) go straight to the reveal too.
    /// </summary>
    public ChestRoyaleWindowParams(RewardEntry rewardEntry)
    {
        DoOpen = true;
        RewardEntry = rewardEntry;
    }

    /// <summary>
    /// The dictionary is kept by reference: OnShow opens only its first entry, and in endless mode
    /// Close removes finished chests from this same dictionary.
    /// </summary>
    public ChestRoyaleWindowParams(Dictionary<UserItemData, int> chestItems, bool doOpen, bool isEndless)
    {
        DoOpen = doOpen;
        IsEndless = isEndless;
        ChestItems = chestItems;
    }

    public bool DoOpen { get; private set; }
    public bool IsEndless { get; private set; }
    public ChatMessageVO RewardMessage { get; private set; }
    public RewardEntry RewardEntry { get; private set; }
    public Dictionary<UserItemData, int> ChestItems { get; private set; }
}

public class ChestRoyaleWindow : BaseWindow
{
    [Header("General")]

    public UIWidget ContentWrapper;
    public UIPanel OverlayPanel;
    public NGUIProxy FallthroughProxy;
    
    [Header("View")]

    public UIWidget ViewContainer;
    public UILabel TitleLabel;
    public UILabel SubtitleLabel;
    public UILabel DisclaimerLabel;
    public TTUIHelpers.TTPlaqueEntry ChestCountPlaque;
    public GameObject RewardItemPrefab;
    public UIWidget RewardWrapper;
    public UIGrid RewardGrid;
    public UIWidget RewardArrow;
    
    [Header("Open / Keys")]

    public UIWidget OpenContainer;
    public TTUIHelpers.TTPlaqueEntry KeysPlaque;
    public UILabel OpenAnnounceLabel;
    public UILabel NeedKeysLabel;
    public TTUIHelpers.TTButtonEntry OpenButton;

    [Header("Chest / ETC")]

    public GameObject ChestPlaceholder;
    public GameObject ChestGO;

    /// <summary>
    /// None until OnShow. Open while a chest waits to be opened, View while rewards are shown. It
    /// decides what OnReadyOpenEvent sets up, and whether SkipOpening, TryView and PopulateRewards
    /// act at all.
    /// </summary>
    private OpenStates OpenState = OpenStates.None;
    /// <summary>
    /// WillOpen or WaitOpen records whether the chest opens by itself once ready. WillTake makes
    /// the next ReadyTakeEvent reveal rewards, and WaitTake makes any later take event do nothing.
    /// </summary>
    private AnimationStates AnimationState = AnimationStates.None;
    /// <summary>
    /// These are kept so ClearTweens can finish them before a reset; rewardTween also makes
    /// ShowNextReward ignore clicks while a reward fades in.
    /// </summary>
    private TweenAlpha contentTween;
    private TweenAlpha rewardTween;
    private TweenAlpha rewardArrowTween;
    
    private ViewPayload _currentViewPayload = null;
    private OpenPayload _currentOpenPayload = null;
    private PlainGameObjectCache<ChestRewardItem> _chestRewardItemCache = null;
    /// <summary>
    /// Filled by PopulateRewards and drained one reward per ShowNextReward call; its Count is what
    /// ChestCountPlaque shows in the View phase.
    /// </summary>
    private Queue<ChestRewardVO> _rewards = null;
    private ChestMonoObject _chest = null;
    /// <summary>
    /// Set while the final fade-out runs, so further clicks cannot start a second fade-out and a
    /// second Close.
    /// </summary>
    private bool _closing = false;

    public float ThingOutDelayForOverlay = 0.5f;
    public static int windowType = windowTypesHash.GetHash("ChestRoyaleWindow");
    public override int type { get { return windowType; } }


    /// <summary>
    /// When a chest window is already shown, the reward goes to it instead of a new window; TryView
    /// drops it unless that window waits on a chest with the same prefab.
    /// </summary>
    public static void Show(ChatMessageVO chatMessageVO)
    {
        var chestWindow = WindowManager.Get.GetFirstShownWindowOfType(windowType) as ChestRoyaleWindow;
        if (chestWindow != null) {
            chestWindow.TryView(new ViewPayload(chatMessageVO));
        }
        else Show(new ChestRoyaleWindowParams(chatMessageVO));
    }

    public static void Show(RewardEntry rewardEntry)
    {
        var chestWindow = WindowManager.Get.GetFirstShownWindowOfType(windowType) as ChestRoyaleWindow;
        if (chestWindow != null) chestWindow.TryView(new ViewPayload(rewardEntry));
        else Show(new ChestRoyaleWindowParams(rewardEntry));
    }

    private void TryView(ViewPayload viewPayload)
    {
        // A reward is applied only while a chest is waiting in the Open state and its prefab
        // matches. Otherwise the reward is dropped while the window is shown.
        if (OpenState == OpenStates.Open && _currentOpenPayload.Prefab == viewPayload.Prefab)
        {
            _currentViewPayload = viewPayload;
            SetupViewState();
        }
    }
    
    /// <summary>
    /// A single chest becomes a one-entry dictionary with count 1, so endless mode opens it at most
    /// once.
    /// </summary>
    public static void Show(UserItemData chestItem, bool doOpen, bool isEndless)
    {
        Show(new Dictionary<UserItemData, int>() { { chestItem, 1 } }, doOpen, isEndless);
    }

    public static void Show(Dictionary<UserItemData, int> chestItems, bool doOpen, bool isEndless)
    {
        Show(new ChestRoyaleWindowParams(chestItems, doOpen, isEndless));
    }

    public static void Show(ChestRoyaleWindowParams loadingParams = null)
    {
        // Returns without doing anything if a window of this type is already open, so such a call
        // is lost, not queued.
        if (WindowManager.Get.WindowOfTypeIsOpen(windowType)) return;

        var newWindow = Load("ChestRoyaleWindow") as ChestRoyaleWindow;
        newWindow.windowParams.needFader = true;
        newWindow.windowParams.allowTouchOutside = false;
        newWindow.windowParams.queue = WindowQueueType.New;
        newWindow.InternalShow(loadingParams);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Resets alphas and destroys any chest under the placeholder before the new state is set
        // up.
        Clear();

        SubscribeToKeyCode(KeyCode.Escape, OnEscapeCallback);
        
        // Setup param-based info
        var chestRoyaleParams = showParams as ChestRoyaleWindowParams;
        // Returns with OpenState still None and no chest spawned.
        if (chestRoyaleParams == null) {
            Logger.AddRecord("Invalid cast 'ChestRoyaleWindowParams' for showParams in open window", LoggerLevel.ERROR);
            return;
        }

        // Setup reward grid
        _chestRewardItemCache = new PlainGameObjectCache<ChestRewardItem>(RewardGrid.gameObject, RewardItemPrefab);
        // Reward items are ordered by ChestRewardItem.Order, so every grid child must carry that
        // component.
        RewardGrid.onCustomSort = (x, y) =>
        {
            var xPartnerItem = x.GetComponent<ChestRewardItem>();
            var yPartnerItem = y.GetComponent<ChestRewardItem>();
            return xPartnerItem.Order.CompareTo(yPartnerItem.Order);
        };
        RewardGrid.sorting = UIGrid.Sorting.Custom;

        // Setup state
        if (chestRoyaleParams.RewardMessage != null) {
            OpenState = OpenStates.View;
            _currentViewPayload = new ViewPayload(chestRoyaleParams.RewardMessage);
        }
        else if (chestRoyaleParams.RewardEntry != null) {
            OpenState = OpenStates.View;
            _currentViewPayload = new ViewPayload(chestRoyaleParams.RewardEntry);
        }
        else if (chestRoyaleParams.ChestItems != null) {
            OpenState = OpenStates.Open;
            _currentOpenPayload = new OpenPayload(chestRoyaleParams.ChestItems.First());
        }
        OnShowRoutine(chestRoyaleParams.DoOpen);
    }

    /// <summary>
    /// Spawns the chest and records whether it should open by itself. It then starts the appear
    /// animation, after which the chest raises ReadyOpenEvent; if the chest cannot be spawned, the
    /// window hides.
    /// </summary>
    private void OnShowRoutine(bool doOpen)
    {
        if (!InitChest()) {
            Hide();
            return;
        }
        if (doOpen) {
            AnimationState = AnimationStates.WillOpen;
        }
        else {
            AnimationState = AnimationStates.WaitOpen;
        }

        // In the Open phase SkipOpening returns at once, so background clicks do nothing until
        // SetupOpenState rebinds them to SaveChest.
        FallthroughProxy.OnClickAction = SkipOpening;
        _chest.StartAppear();
        if (_chest.uppearSound != null) NGUITools.PlaySound(_chest.uppearSound, AudioController.Get.volumeCommon);
    }

    /// <summary>
    /// Escape goes through the same click action as a background click, so it skips, saves or
    /// advances depending on the current step.
    /// </summary>
    private void OnEscapeCallback()
    {
        FallthroughProxy.OnClick();
    }

    /// <summary>
    /// Clear detaches the chest events before the game is asked to show the next queued window.
    /// </summary>
    protected override void OnHide(bool forced = true) {
        base.OnHide(forced);
        Clear();
        GameManager.Get.TryShowWindowsQueue();
    }
    
    // === Chest

    private bool InitChest()
    {
        // Preventing double init
        if (_chest != null) {
            Logger.AddRecord("Previous chest was not cleaned", LoggerLevel.ERROR);
            return false;
        }
        
        // Check payload
        GameObject prefab = null;
        if (_currentOpenPayload != null) prefab = _currentOpenPayload.PrefabGO;
        else if (_currentViewPayload != null) prefab = _currentViewPayload.PrefabGO;

        if (prefab == null) {
            Logger.AddRecord("Have no prefab in showParams / payload", LoggerLevel.ERROR);
            return false;
        }

        // Load prefab & check it
        ChestGO = GameObject.Instantiate(prefab);
        ChestGO.transform.parent = ChestPlaceholder.transform;
        ChestGO.transform.localPosition = Vector3.zero;
        ChestGO.transform.localRotation = Quaternion.identity;
        ChestGO.transform.localScale = Vector3.one;

        ChestGO.SetRecursiveLayer(8);
        volumetricObjects.Add(ChestGO);

        _chest = ChestGO.GetComponent<ChestMonoObject>();
        if (_chest == null) {
            Logger.AddRecord("You need add to chest prefab script named 'ChestMonoObject' to " + prefab.name, LoggerLevel.ERROR);
            return false;
        }

        // Ok, all is fine, subscribe to events
        _chest.ReadyOpenEvent += OnReadyOpenEvent;
        _chest.ReadyTakeEvent += OnReadyTakeEvent;

        return true;
    }

    private void SkipOpening() {
        if (OpenState != OpenStates.View) return;

        if (_chest != null) _chest.SkipOpening();
    }

    /// <summary>
    /// Goes back to the Open phase with "?" as the count and spawns the chest again without opening
    /// it, so each further chest waits for the Open button.
    /// </summary>
    private void Restart()
    {
        Clear();
        OpenState = OpenStates.Open;
        UpdateRewardsCount();
        OnShowRoutine(false);
    }

    /// <summary>
    /// Leaves the payloads, OpenState and _rewards as they are; callers set those themselves after
    /// calling Clear.
    /// </summary>
    private void Clear()
    {
        FallthroughProxy.OnClickAction = null;
        ClearTweens();
        if (_chest != null) {
            _chest.ReadyOpenEvent -= OnReadyOpenEvent;
            _chest.ReadyTakeEvent -= OnReadyTakeEvent;
            _chest = null;
        }
        NGUITools.DestroyChildren(ChestPlaceholder.transform);
        ContentWrapper.alpha = 0;
        OverlayPanel.alpha = 0;
        RewardArrow.alpha = 0;
        OpenContainer.alpha = 0;
        ViewContainer.alpha = 0;
    }
    
    private void ClearTweens()
    {
        if (contentTween != null) UIHelpers.FinishTween(contentTween);
        if (rewardTween != null) UIHelpers.FinishTween(rewardTween);
        if (rewardArrowTween != null) UIHelpers.FinishTween(rewardArrowTween);
    }

    /// <summary>
    /// Fades content and overlay in over 0.33 s. When the content fade ends, the Open phase runs
    /// SetupOpenState with the auto-open flag and the View phase runs SetupViewState.
    /// </summary>
    private void OnReadyOpenEvent()
    {
        var alphaTo = 1f;
        var duration = .33f;
        var delay = 0f;

        contentTween = TweenAlpha.Begin(ContentWrapper.gameObject, duration, alphaTo);
        contentTween.delay = delay;
        UIHelpers.SetOneShot(contentTween, () => {
            switch (OpenState) {
                case OpenStates.Open: SetupOpenState(AnimationState == AnimationStates.WillOpen); break;
                case OpenStates.View: SetupViewState(); break;
            }
        });

        TweenAlpha.Begin(OverlayPanel.gameObject, duration, alphaTo).delay = delay;
    }

    /// <summary>
    /// Acts only while AnimationState is WillTake. Clicks are off during the 0.33 s fade; once it
    /// ends, clicks advance rewards and the first reward is shown at once.
    /// </summary>
    private void OnReadyTakeEvent()
    {
        if (AnimationState == AnimationStates.WillTake) {
            FallthroughProxy.OnClickAction = null;

            var alphaTo = 1f;
            var duration = .33f;
            var delay = 0f;

            contentTween = TweenAlpha.Begin(ViewContainer.gameObject, duration, alphaTo);
            contentTween.delay = delay;
            UIHelpers.SetOneShot(contentTween, () => {
                FallthroughProxy.OnClickAction = ShowNextReward;
                ShowNextReward();
            });

            AnimationState = AnimationStates.WaitTake;
        }
    }

    /// <summary>
    /// If useCondition passes and doOpen is set, the chest opens at once and the keys plaque and
    /// container fade are skipped. Otherwise the button is enabled and bound to OpenChest, or
    /// disabled with the error text shown.
    /// </summary>
    private void SetupOpenState(bool doOpen)
    {
        UpdateRewardsCount();
        
        // Can open by condition?
        var evaluation = EvaluateCondition(_currentOpenPayload.Item.useCondition);
        TTUIHelpers.SetText(OpenButton, Lang.Text("window.shop.item_info.open_chest"));
        OpenAnnounceLabel.text = Lang.Text("window.chest_window.open_title");

        if (evaluation.IsOk)
        {
            if (doOpen) {
                OpenChest();
                return;
            }
            else
            {
                OpenButton.Button.isEnabled = true;
                TTUIHelpers.BindAction(OpenButton, OpenChest);
            }
        }
        else
        {
            OpenButton.Button.isEnabled = false;
            NeedKeysLabel.text = evaluation.Err.ValueOrDefault();
        }

        // Keys count
        if (_currentOpenPayload.Item.DestroyCost.Count > 0)
        {
            TTUIHelpers.Toggle(KeysPlaque, true);
            var requireItem = _currentOpenPayload.Item.DestroyCost.First();
            var requireCount = UserItemsController.Get.GetUserItemCount(requireItem.Key.id, "bag");
            TTUIHelpers.SetIcon(KeysPlaque, requireItem.Key.pictureAssetName);
            TTUIHelpers.SetText(KeysPlaque, requireCount.ToString());
        }
        else {
            TTUIHelpers.Toggle(KeysPlaque, false);
        }
        
        // Show container
        var alphaTo = 1f;
        var duration = .33f;
        contentTween = TweenAlpha.Begin(OpenContainer.gameObject, duration, alphaTo);
        contentTween.delay = 0f;
        // Once the container is visible, a background click hides the window and leaves the chest
        // unopened.
        UIHelpers.SetOneShot(contentTween, () => {
            FallthroughProxy.OnClickAction = SaveChest;
        });
    }

    private void SaveChest()
    {
        Hide();
    }

    /// <summary>
    /// Hides the open controls and sends the open request, which also lowers the payload's Count.
    /// Nothing here switches to View; that happens when a reward with the same prefab reaches
    /// TryView.
    /// </summary>
    private void OpenChest()
    {
        ClearTweens();
        OpenContainer.alpha = 0;
        _currentOpenPayload.Open();
    }

    /// <summary>
    /// Reuses the chest already spawned, which is why TryView requires a matching prefab. It builds
    /// the queue before the count is shown, and setting WillTake lets the chest's next
    /// ReadyTakeEvent reveal the rewards.
    /// </summary>
    private void SetupViewState()
    {
        OpenState = OpenStates.View;
        PopulateRewards();
        UpdateRewardsCount();

        FallthroughProxy.OnClickAction = SkipOpening;
        AnimationState = AnimationStates.WillTake;
        _chest.StartOpen();
        if (_chest.openSound != null) NGUITools.PlaySound(_chest.openSound, AudioController.Get.volumeCommon);
    }

    /// <summary>
    /// Each call recycles the previous reward items, clears the labels and dequeues one reward. A
    /// prolonged item fills slots 0 and 1 and fades the arrow in. Unknown types are skipped by
    /// calling again, and an empty queue starts the single closing fade.
    /// </summary>
    private void ShowNextReward()
    {
        if (rewardTween != null && rewardTween.enabled) return;

        RetainRewardItems();
        if (rewardArrowTween != null) UIHelpers.FinishTween(rewardArrowTween);

        RewardWrapper.alpha = 0;
        RewardArrow.alpha = 0;
        var showExplanation = false;
        TitleLabel.text = string.Empty;
        SubtitleLabel.text = string.Empty;
        DisclaimerLabel.text = string.Empty;
        if (_rewards.Count > 0) {
            _chest.StartThingOut();
            var reward = _rewards.Dequeue();

            if (reward.Item != null) SubtitleLabel.text = reward.Item.TitleColored;

            UpdateRewardsCount();
            
            switch (reward.Type) {
                case ChestRewardVO.Types.ItemGained:
                    GetRewardItem().Setup(reward, 0);
                    break;

                case ChestRewardVO.Types.ItemProlonged:
                    showExplanation = true;
                    GetRewardItem().Setup(reward, 0);
                    GetRewardItem().Setup(reward, 1);
                    break;

                case ChestRewardVO.Types.ItemRefunded:
                    TitleLabel.text = Lang.Text("window.chest_window.existing");
                    if (reward.Item.isWeapon())
                    {
                        DisclaimerLabel.text = Lang.Text("window.chest_window.weapon_refund");
                    }
                    GetRewardItem().Setup(reward, 0);
                    break;

                default: 
                    ShowNextReward();
                    return;
            }
            
            RewardGrid.Reposition();
            
            var durationFadeIn = .33f;
            var alphaTo = 1f;
            // The reward fades in partway through the chest's thing-out animation. For example, a
            // ThingOutLength of 1.2 with a ThingOutDelayForOverlay of 0.5 gives a 0.6 s delay.
            var delayFadeIn = _chest.ThingOutLength * ThingOutDelayForOverlay;

            rewardTween = TweenAlpha.Begin(RewardWrapper.gameObject, durationFadeIn, alphaTo);
            rewardTween.delay = delayFadeIn;

            if (showExplanation)
            {
                rewardArrowTween = TweenAlpha.Begin(RewardArrow.gameObject, durationFadeIn, alphaTo);
                rewardArrowTween.delay = delayFadeIn;
            }

            if (_chest.thingOutSound != null) NGUITools.PlaySound(_chest.thingOutSound, AudioController.Get.volumeCommon);
        }
        else if (!_closing)
        {
            _closing = true;
            var durationFadeOut = .33f;
            var alphaTo = 0f;

            contentTween = TweenAlpha.Begin(ContentWrapper.gameObject, durationFadeOut, alphaTo);
            contentTween.delay = 0;
            // Close runs only after the 0.33 s fade-out ends, and it may restart the window with
            // another chest instead of hiding it.
            UIHelpers.SetOneShot(contentTween, () => {
                _closing = false;
                Close();
            });

            TweenAlpha.Begin(OverlayPanel.gameObject, durationFadeOut, alphaTo).delay = 0;
        }
    }

    /// <summary>
    /// Each item fades in after the same delay as the wrapper. Clicking it forwards to the
    /// background click action, so tapping a reward advances too.
    /// </summary>
    private ChestRewardItem GetRewardItem()
    {
        var item = _chestRewardItemCache.Get(obj => {
            obj.animatorActivationDelay = _chest.ThingOutLength * ThingOutDelayForOverlay;
        });
        item.BindClick(() => {
            FallthroughProxy.OnClick();
        });
        RewardGrid.AddChild(item.transform);
        return item;
    }
    
    private void RetainRewardItems()
    {
        _chestRewardItemCache.RetainAll();
    }

    /// <summary>
    /// Entry rewards are used as given, unsorted. For a chat reward, each refund adds its
    /// DestroyCost items to a tally. A gained item with a positive tally is hidden and lowers the
    /// tally: refund costs {X:2}, so gained X twice is hidden and a third is shown. Prolonged items
    /// are then added.
    /// </summary>
    private void PopulateRewards()
    {
        if (OpenState != OpenStates.View) {
            return;
        }
        if (_currentViewPayload.Entry != null) {
            _rewards = new Queue<ChestRewardVO>(_currentViewPayload.Entry.Rewards);
            return;
        }
        
        // Prepare offer and refund data
        var refunds = new Dictionary<Items, int>();
        var rewards = new List<ChestRewardVO>();
        foreach (var refund in _currentViewPayload.Reward.refunds)
        {
            var reward = new ChestRewardVO(refund.Key, refund.Value, ChestRewardVO.Types.ItemRefunded);
            rewards.Add(reward);
            foreach (var costItem in reward.Item.DestroyCost)
            {
                if (!refunds.ContainsKey(costItem.Key)) {
                    refunds[costItem.Key] = costItem.Value;
                }
                else {
                    refunds[costItem.Key] += costItem.Value;
                }
            }
        }

        foreach (var offer in _currentViewPayload.Reward.items) {
            var reward = new ChestRewardVO(offer.Key, offer.Value, ChestRewardVO.Types.ItemGained);
            if (!refunds.ContainsKey(reward.Item) || refunds[reward.Item] <= 0) {
                rewards.Add(reward);
            }
            else {
                if (refunds.ContainsKey(reward.Item)) {
                    refunds[reward.Item] -= reward.Value;
                }
            }
        }
        foreach (var offer in _currentViewPayload.Reward.prolongationItems) {
            rewards.Add(new ChestRewardVO(offer.Key, offer.Value, ChestRewardVO.Types.ItemProlonged));
        }
        
        // Money rewards go last, and the rest are ordered by the Types enum; List.Sort is not
        // stable, so ties may change order.
        rewards.Sort((x, y) => 
        {
            if (x.Item != null && x.Item.isMoney()) return y.Item != null && y.Item.isMoney() ? 0 : 1;
            if (y.Item != null && y.Item.isMoney()) return -1;
            
            var typeCompared = x.Type.CompareTo(y.Type);
            if (typeCompared != 0) { return typeCompared; }
            return 0;
        });
        _rewards = new Queue<ChestRewardVO>(rewards);
    }

    /// <summary>
    /// A plain "?" before opening, and the number of rewards still queued while viewing.
    /// </summary>
    private void UpdateRewardsCount()
    {
        switch (OpenState) {
            case OpenStates.Open: TTUIHelpers.SetText(ChestCountPlaque, "?"); break;
            case OpenStates.View: TTUIHelpers.SetText(ChestCountPlaque, _rewards.Count.ToString()); break;
        }
    }

    /// <summary>
    /// In endless mode, the same chest restarts while the user still has it and Count is above 0.
    /// Otherwise it is removed and the next entry starts, or the window hides. For {A:2}, the first
    /// open leaves Count 1 and restarts; the second leaves 0, removes A and hides.
    /// </summary>
    public void Close()
    {
        var p = showParams as ChestRoyaleWindowParams;
        if (p.IsEndless && p.ChestItems != null && _currentOpenPayload != null && _currentOpenPayload.ItemVO != null)
        {
            var item = UserItemsController.Get.GetUserItemData(_currentOpenPayload.ItemVO.id);
            if (item != null && _currentOpenPayload.Count > 0)
            {
                Restart();
            }
            else
            {
                if (p.ChestItems.ContainsKey(_currentOpenPayload.ItemVO))
                {
                    p.ChestItems.Remove(_currentOpenPayload.ItemVO);
                }
                if (p.ChestItems.Count > 0)
                {
                    _currentViewPayload = null;
                    _currentOpenPayload = new OpenPayload(p.ChestItems.First());
                    Restart();
                }
                else Hide();
            }
        }
        else Hide();
    }

    /// <summary>
    /// TryView matches on Prefab. The chat constructor loads the GameObject only for a non-empty
    /// name, while the entry constructor always tries to load it.
    /// </summary>
    class ViewPayload
    {
        public ViewPayload(ChatMessageVO rewardMessage) {
            Reward = rewardMessage.ChestReward;
            OpenMessage = rewardMessage.text;

            Prefab = rewardMessage.Decoration.prefab;
            if (!string.IsNullOrEmpty(Prefab)) PrefabGO = Resources.Load<GameObject>(Prefab);
        }

        public ViewPayload(RewardEntry rewardEntry) {
            Entry = rewardEntry;
            Prefab = rewardEntry.PrefabName;
            PrefabGO = Resources.Load<GameObject>(Prefab);
        }
        
        public string Prefab { get; private set; }
        public RewardEntry Entry { get; private set; }
        public string OpenMessage { get; private set; }
        public FightStatReward Reward { get; private set; }
        public GameObject PrefabGO { get; private set; }
    }

    /// <summary>
    /// Count starts at the dictionary value and counts down once per Open; Close uses it to decide
    /// on an endless restart.
    /// </summary>
    class OpenPayload
    {
        public OpenPayload(KeyValuePair<UserItemData, int> pair) {
            Create(pair.Key, pair.Value);
        }

        public OpenPayload(UserItemData chestItem, int count) {
            Create(chestItem, count);
        }

        private void Create(UserItemData chestItem, int count)
        {
            ItemVO = chestItem;
            Item = chestItem.Item;
            Prefab = chestItem.Item.prefab;
            Count = count;
            if (!string.IsNullOrEmpty(Prefab)) PrefabGO = Resources.Load<GameObject>(Prefab);
        }

        public string Prefab { get; private set; }
        public UserItemData ItemVO { get; private set; }
        public Items Item { get; private set; }
        public GameObject PrefabGO { get; private set; }
        public int Count { get; private set; }

        public void Open()
        {
            TTDataHelpers.OpenChest(ItemVO);
            Count--;
        }
    }

    enum OpenStates
    {
        None = 0,
        Open = 1,
        View = 2
    }
    
    enum AnimationStates
    {
        None = 0,
        WillOpen = 1,
        WaitOpen = 2,
        WillTake = 3,
        WaitTake = 4
    }
}
