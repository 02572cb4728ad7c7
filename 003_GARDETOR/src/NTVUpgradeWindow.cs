/*
 * Shows every upgrade grade of one meta item in a carousel, with a stat chart for the grade
 * currently chosen and buttons that show the player's two money balances. Show wraps the item in
 * NTVUpgradeWindowParams; OnShow reads them back from the queue item, subscribes to item data
 * changes and calls Init, which wires the chart and carousel events, allocates the carousel and
 * fills the view. Choosing a carousel entry rebuilds the chart for that entry. When the shown item
 * changes, the view is rebuilt, or the window hides once the item reaches its maximum grade. Money
 * changes refresh the labels and the chart. OnHide undoes each subscription and deallocates the
 * carousel.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideRen.EventModel;
using evbenia.UI;

/// <summary>
/// Carries the item to show; OnShow casts BoundQueueItem.UserData back to this type.
/// </summary>
public class NTVUpgradeWindowParams : BaseWindowShowParams
{
    public NTVUpgradeWindowParams(MetaItem upgradableItem)
    {
        UpgradableItem = upgradableItem;
    }

    public MetaItem UpgradableItem { get; private set; }
}

public class NTVUpgradeWindow : BaseWindow
{
    /// <summary>
    /// Window type id hashed from the window name; Show passes it to Create.
    /// </summary>
    public static int windowType = windowTypesHash.GetHash("NTVUpgradeWindow");
    public override int type { get { return windowType; } }

    [SerializeField]
    private UILabel _windowTitle;
    [SerializeField]
    private FastAndFuriousButton _gunbaksButton;
    [SerializeField]
    private FastAndFuriousButton _goldButton;
    [SerializeField]
    private UpgradeChart _chart;
    [SerializeField]
    private UpgradeCarousel _carousel;

    /// <summary>
    /// Widget of the previously chosen entry; its picture is turned back on when another entry is
    /// chosen, and it is toggled when the chart's stat visibility changes.
    /// </summary>
    private UpgradeWidget _oldChosenItemContent;
    private UIAnimationController _chartAnimationController;
    private MetaItem _upgradableMetaItem;

    /// <summary>
    /// Lets the chart's show animation play only on the first choice after each Init.
    /// </summary>
    private bool _firstTimeContentChosen = true;

    #region windows_methods

    public static void Show(MetaItem upgradableMetaItem)
    {
        var windowParams = new NTVUpgradeWindowParams(upgradableMetaItem);
        Create(windowType).Show(windowParams);
    }

    private void Init(NTVUpgradeWindowParams windowParameters)
    {
        _upgradableMetaItem = windowParameters.UpgradableItem;

        _chartAnimationController = _chart.GetComponent<UIAnimationController>();
        // Samples the show state at time 0 so the chart rests in its starting pose until the first
        // choice plays the animation.
        _chartAnimationController.SampleState(UIAnimationState.UIAnimationStates.OnElementShow, 0f);
        _firstTimeContentChosen = true;

        _chart.StatVisibilityChange += OnStatVisibilityChanged;

        _carousel.ContentChosen += OnContentChosen;
        // Allocated before UpdateView, which reloads the carousel with content.
        _carousel.Allocate();

        UpdateView(_upgradableMetaItem);
    }

    public override void OnBecameActive(WindowQueueItem swapQueueItem)
    {
        base.OnBecameActive(swapQueueItem);
        // Runs each time the window becomes active, scrolling back to the target grade of the
        // current item.
        _carousel.ScrollToItem(GetTargetItem(_upgradableMetaItem));
    }

    private void UpdateView(MetaItem upgradableMetaItem)
    {
        UpdateWindowTitle(upgradableMetaItem);
        UpdateMoneyLabels();

        var itemCategory = MetaItemVisualContentUtility.GetCategoryByMetaItem(upgradableMetaItem);

        // Only Weapon and Equipment are handled; any other category leaves the carousel as it was.
        switch (itemCategory)
        {
            case ArsenalCategory.Weapon:
                HandleWeaponStuff(upgradableMetaItem);
                break;
            case ArsenalCategory.Equipment:
                // Equipment in slot 64 gets the two-state view; all other equipment lists every
                // grade, like a weapon.
                if (upgradableMetaItem.Item.slotId == 64)
                {
                    HandleEquipmentStuff(upgradableMetaItem);
                }
                else
                {
                    HandleWeaponStuff(upgradableMetaItem);
                }
                break;
        }
    }
    
    private void HandleEquipmentStuff(MetaItem upgradableMetaItem)
    {
        // Exactly two entries: the current grade and the next one. Example: GradeNumber 2 gives
        // grades 2 and 3, both built from the current VisualSkills, with the second one showing
        // NextVisualSkills as its target.
        var upgradeContents = new List<IMetaContentData>(2);

        var currentContent = new UpgradeMetaContent(upgradableMetaItem, upgradableMetaItem.GradeNumber, upgradableMetaItem.VisualSkills, upgradableMetaItem.VisualSkills); //current equipment state
        upgradeContents.Add(currentContent);

        var nextContent = new UpgradeMetaContent(upgradableMetaItem, upgradableMetaItem.GradeNumber + 1, upgradableMetaItem.VisualSkills, upgradableMetaItem.NextVisualSkills); //upgradable equipment state
        upgradeContents.Add(nextContent);

        _carousel.Reload(upgradeContents, GetTargetItem(upgradableMetaItem));
    }

    private void HandleWeaponStuff(MetaItem upgradableMetaItem)
    {
        var gradesWithVisualSkills = upgradableMetaItem.AllVisualSkills;
        var upgradeContents = new List<IMetaContentData>();

        //all weapon grades
        foreach (var gradesWithVisualSkill in gradesWithVisualSkills)
        {
            // Negative grades are left out of the carousel.
            if (gradesWithVisualSkill.Key.grade < 0) continue;

            upgradeContents.Add(new UpgradeMetaContent(upgradableMetaItem, gradesWithVisualSkill.Key.grade, upgradableMetaItem.VisualSkills, gradesWithVisualSkill.Value));
        }

        _carousel.Reload(upgradeContents, GetTargetItem(upgradableMetaItem));
    }

    private UpgradeMetaContent GetTargetItem(MetaItem metaItem)
    {
        // An owned item targets the next grade and an unowned one targets its current grade.
        // Example: an owned item at grade 3 scrolls to grade 4.
        return metaItem.IsOwned ? new UpgradeMetaContent(metaItem, metaItem.GradeNumber + 1, metaItem.VisualSkills, metaItem.VisualSkills)
                                : new UpgradeMetaContent(metaItem, metaItem.GradeNumber, metaItem.VisualSkills, metaItem.VisualSkills);

    }

    private void UpdateWindowTitle(MetaItem upgradableMetaItem)
    {
        _windowTitle.text = upgradableMetaItem.Title;
    }

    private void UpdateMoneyLabels()
    {
        // Clearing the handlers first keeps repeated calls from stacking extra click handlers.
        _gunbaksButton.ClearAllHandlers();
        _goldButton.ClearAllHandlers();

        _gunbaksButton.Title = Lang.PrettifyNumber(UserMoneyController.Get.GetGameMoney());
        _goldButton.Title = Lang.PrettifyNumber(UserMoneyController.Get.GetRealMoney());

        _gunbaksButton.Click += NTVStoreWindow.ShowGunbaksBankWindow;
        _goldButton.Click += NTVStoreWindow.ShowRealBankWindow;
    }

    private void OnContentChosen(ScrollerContainerBase content)
    {
        if (_firstTimeContentChosen)
        {
            _chartAnimationController.PlayState(UIAnimationState.UIAnimationStates.OnElementShow);
            _firstTimeContentChosen = false;
        }

        if (_oldChosenItemContent != null)
        {
            _oldChosenItemContent.SetPictureVisibility(true);
        }

        // The `as` cast stores null when the chosen container is not an UpgradeWidget.
        _oldChosenItemContent = content as UpgradeWidget;
        // The chart is deinitialized before it is initialized with the newly chosen data.
        _chart.Deinit();

        var chosenContentData = content.GetContent();
        _chart.Init(chosenContentData);
    }

    private void OnUserItemDataChangedEvent(UserItemDataChangedEvent.Args args)
    {
        var preUserItem = new MetaItem(args.UserItem);

        // Removal events and events for other items fall through to the money branch, which runs
        // only when the event is marked as money.
        if (args.EventType != UserItemDataChangedEvent.Types.Removed && preUserItem.Item.id == _upgradableMetaItem.Item.id)
        {
            _upgradableMetaItem = new MetaItem(args.UserItem);
            
            UpdateWindowTitle(_upgradableMetaItem);

            // At the maximum grade there is nothing left to upgrade, so the window hides instead
            // of rebuilding.
            if (_upgradableMetaItem.GradeNumber == _upgradableMetaItem.MaxGradeNumber)
            {
                // if last grade upgraded
                TryHide();
            }
            else
            {
                UpdateView(_upgradableMetaItem);
            }
        }
        else if(args.IsMoney)
        {
            UpdateMoneyLabels();

            _chart.Deinit();
            // Rebuilds the chart from the carousel container nearest to the current scroll
            // position, not from the last chosen entry.
            _chart.Init(_carousel.GetNearestContainer().GetContent());
        }
    }

    private void OnStatVisibilityChanged(bool statVisibility)
    {
        _oldChosenItemContent.SetPictureVisibility(!statVisibility);
    }

    #endregion

    #region events

    protected override void OnShow()
    {
        base.OnShow();

        var windowParameters = (NTVUpgradeWindowParams)BoundQueueItem.UserData;

        GlobalEvents.GetEvent<UserItemDataChangedEvent>().Subscribe(OnUserItemDataChangedEvent);
        Init(windowParameters);
    }
    
    protected override void OnHide(bool skipAnimation)
    {
        // The base always receives false, whatever skipAnimation holds.
        base.OnHide(false);

        // Undoes the event subscriptions made in OnShow and Init, then releases the carousel that
        // Init allocated.
        GlobalEvents.GetEvent<UserItemDataChangedEvent>().Unsubscribe(OnUserItemDataChangedEvent);
        _carousel.ContentChosen -= OnContentChosen;
        _chart.StatVisibilityChange -= OnStatVisibilityChanged;
        _carousel.Deallocate();
    }
    #endregion
}
