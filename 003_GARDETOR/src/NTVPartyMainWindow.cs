/*
 * Party window listing the local user's party members, with an invite block, a leave button and an
 * action button that leads either to the clan list or into the battle queue. OnShow calls Init,
 * which creates the block pool and list, subscribes to five party events and builds the UI. Every
 * party event and OnBecameActive rebuild through ActionButtonSetup and UpdatePartyMembers, using
 * the current user rather than the event argument. Member blocks come from a pool and are recycled
 * on each rebuild, and OnHide disposes the pool and unsubscribes. Creating a party, adding or
 * removing a member and a successful battle entry also publish group fight analytics events.
 */
using System.Collections.Generic;
using PrideRen.EventModel;
using evbenia.UI;
using UnityEngine;
using AnalyticsDictionary = System.Collections.Generic.Dictionary<string, object>;

/// <summary>
/// Window class used to share showing parties and clan popups via bottom right buttons.
/// </summary>
public class NTVPartyMainWindowParams : BaseWindowShowParams
{
    public NTVPartyMainWindowParams()
    {
    }
}

public class NTVPartyMainWindow : BaseWindow
{
    /// <summary>
    /// Hash of the window name that Create and the type property use to identify this window.
    /// </summary>
    public static int windowType = BaseWindow.windowTypesHash.GetHash("NTVPartyMainWindow");

    public NTVPartyMemberBlock memberPrefab;
    public UIScrollView scroll;
    public NTVVerticalLayout layout;
    public UILabel noClanNotificationHeader;
    public UILabel noClanNotification;
    public NTVPartyInviteBlock inviteBlock;

    public NTVPartyMemberBlock selfBlock;

    public UIButton actionButton;
    public UILabel actionButtonLabel;

    public UIButton leaveButton;
    public UILabel leaveButtonLabel;

    public UIWidget counterContainer;
    public UILabel membersCounter;
    public UILabel membersCounterS;

    ObjectPool _partyMembersPool;
    List<NTVPartyMemberBlock> _blockInstances;

    public override int type
    {
        get { return windowType; }
    }

    /// <summary>
    /// The empty params object is read back in OnShow from BoundQueueItem.UserData.
    /// </summary>
    public static void Show()
    {
        NTVPartyMainWindowParams windowParams = new NTVPartyMainWindowParams();
        Create(windowType).Show(windowParams);
    }

    /// <summary>
    /// The pool and block list are created before the event subscriptions because every handler
    /// ends in UpdatePartyMembers, which recycles the blocks in _blockInstances.
    /// </summary>
    void Init(NTVPartyMainWindowParams windowParameters)
    {
        _nestedFaderWidget.Toggle(false, true);

        _partyMembersPool = new ObjectPool();
        _blockInstances = new List<NTVPartyMemberBlock>();

        GlobalEvents.GetEvent<PartyCreatedEvent>().Subscribe(OnPartyCreated);
        GlobalEvents.GetEvent<PartyRemovedEvent>().Subscribe(OnPartyRemoved);
        GlobalEvents.GetEvent<PartyMemberAddedEvent>().Subscribe(OnPartyMemberAdded);
        GlobalEvents.GetEvent<PartyMemberRemovedEvent>().Subscribe(OnPartyMemberRemoved);
        GlobalEvents.GetEvent<PartyMemberUpdatedEvent>().Subscribe(OnPartyMemberUpdated);

        var user = UserStorage.Get.CurrentUser;
        PassiveBlocksSetup(user);
        LocalizationInit();
        ActionButtonSetup(user);
        UpdatePartyMembers(user);
    }

    void OnPartyMemberAdded(PartyMember partyMember)
    {
        OnPartyMemberStateChanged(partyMember);
        var args = new GroupFightAnaliticsEvent.Args(GroupFightAnaliticsEvent.GroupFightEventType.ConnectToGroup);
        GlobalEvents.GetEvent<GroupFightAnaliticsEvent>().Publish(args);
    }

    void OnPartyMemberRemoved(PartyMember partyMember)
    {
        OnPartyMemberStateChanged(partyMember);
        var args = new GroupFightAnaliticsEvent.Args(GroupFightAnaliticsEvent.GroupFightEventType.RemoveFromGroup);
        GlobalEvents.GetEvent<GroupFightAnaliticsEvent>().Publish(args);
    }

    void OnPartyMemberUpdated(PartyMember partyMember)
    {
        OnPartyMemberStateChanged(partyMember);
    }

    /// <summary>
    /// The member argument is ignored; any member change triggers a full rebuild from the current
    /// user.
    /// </summary>
    void OnPartyMemberStateChanged(PartyMember member)
    {
        OnPartyStateChanged(null);
    }

    void OnPartyRemoved()
    {
        OnPartyStateChanged(null);
    }

    void OnPartyCreated(UserPartyData partyData)
    {
        OnPartyStateChanged(partyData);
        var args = new GroupFightAnaliticsEvent.Args(GroupFightAnaliticsEvent.GroupFightEventType.GroupCreated);
        GlobalEvents.GetEvent<GroupFightAnaliticsEvent>().Publish(args);
    }

    /// <summary>
    /// partyData is not used; state is always reread from UserStorage.
    /// </summary>
    void OnPartyStateChanged(UserPartyData partyData)
    {
        var user = UserStorage.Get.CurrentUser;
        ActionButtonSetup(user);
        UpdatePartyMembers(user);
    }

    void PassiveBlocksSetup(UserData user)
    {
        // selfBlock always shows the local user; UpdatePartyMembers decides whether it is visible.
        selfBlock.Init(new PartyMember(user));
        inviteBlock.Init();
        // Points the invite block's drag at the list's scroll view, so dragging on it scrolls the
        // list.
        inviteBlock.dragScroll.scrollView = scroll;
        // Added on every Init and removed in OnHide, so each show and hide pair leaves one
        // handler.
        inviteBlock.onClicked += InviteBlock_OnClicked;
    }

    void LocalizationInit()
    {
        noClanNotification.text = Lang.Text("window.party.find_clan_description");
        noClanNotificationHeader.text = Lang.Text("window.party.party_fight");
        membersCounterS.text = Lang.Text("window.party.members");
    }

    /// <summary>
    /// Rebuilds the buttons and list from the current user whenever the window becomes active
    /// again.
    /// </summary>
    public override void OnBecameActive(WindowQueueItem swapQueueItem)
    {
        base.OnBecameActive(swapQueueItem);

        var user = UserStorage.Get.CurrentUser;
        ActionButtonSetup(user);
        UpdatePartyMembers(user);
    }

    /// <summary>
    /// The label depends only on clan membership, but the click target depends on both flags: only
    /// a user with neither clan nor party goes to the clan list. For example, a user in a party but
    /// not in a clan sees the find-clan label, and a click starts the battle.
    /// </summary>
    void ActionButtonSetup(UserData user)
    {
        bool isInClan = user.clanController.isClanMember;
        bool haveParty = user.partyController.HaveParty;

        actionButtonLabel.text = isInClan ? Lang.Text("window.party.play") : Lang.Text("window.party.find_clan");
        leaveButtonLabel.text = Lang.Text("window.party.leave");
        leaveButton.gameObject.SetActive(haveParty);

        // Set is called on every rebuild, so the handler is replaced rather than added again.
        leaveButton.onClick.Set(LeaveButtonHandler);

        if (!isInClan && !haveParty)
        {
            actionButton.onClick.Set(NTVClanListWindow.Show);
        }
        else
        {
            actionButton.onClick.Set(JumpToBattleHandler);
        }
    }

    void JumpToBattleHandler() 
    {
         // Analytics are published only when JumpToBattleAsMaster returns true.
         var result = EnterQueueHelper.JumpToBattleAsMaster();

         if (result)
         {
             var args = new GroupFightAnaliticsEvent.Args(GroupFightAnaliticsEvent.GroupFightEventType.StartFight);
             GlobalEvents.GetEvent<GroupFightAnaliticsEvent>().Publish(args);
         }
    }

    void LeaveButtonHandler()
    {
        var user = UserStorage.Get.CurrentUser;
        var partyController = user.partyController;
        bool haveParty = partyController.HaveParty;
        // The local user's own chat data identifies the player to remove from the party.
        var chatData = new ChatDataVO(user);

        // Leaving requires a party and the controller's permission; on success the window hides
        // before the notice is shown, otherwise only the error notice appears.
        if (haveParty && partyController.CanRemoveFromParty(chatData))
        {
            partyController.RemovePlayer(chatData);
            TryHide();
            NeoNotificationWidget.instance.Show(Lang.Text("window.party.party_left"));
        }
        else
        {
            NeoNotificationWidget.instance.Show(Lang.Text("window.party.leave_error"));
        }
    }

    void UpdatePartyMembers(UserData user)
    {
        var partyController = user.partyController;

        bool haveParty = partyController.HaveParty;
        bool isInClan = user.clanController.isClanMember;
        // The lobby skill value is a double and is cast to int before the exact comparison with
        // the member count; for example, 4.0 with 4 members sets isMembersLimit.
        var partyMaxMembers = SkillsController.GetCurrentLobbySkills().Extract<string, double>("partyMaxMembers");
        bool isMembersLimit = ((int)partyMaxMembers) == partyController.MembersInParty();
        // True only when there is a party and the local player leads it.
        var localPlayer = partyController.HaveParty && partyController.PartyData.IsLocalPlayerLeader();

        // Visibility rules: with a clan and no party, the self block and invite block show; a
        // party leader keeps the invite block until the limit is reached, for example 3 of 4 shows
        // it and 4 of 4 hides it; with no clan and no party, the no-clan text shows.
        selfBlock.gameObject.SetActive(isInClan && !haveParty);
        inviteBlock.gameObject.SetActive(isInClan && (localPlayer && !isMembersLimit || !haveParty));
        noClanNotification.gameObject.SetActive(!isInClan && !haveParty);
        noClanNotificationHeader.gameObject.SetActive(!isInClan);
        counterContainer.gameObject.SetActive(isInClan);

        //clear members area
        _blockInstances.ForEach((NTVPartyMemberBlock member) =>
        {
            member.gameObject.Recycle();
        });
        _blockInstances.Clear();

        if (partyController.HaveParty)
        {
            //Display real party.
            var partyData = partyController.GetPartyMembersData();
            DrawPartyMembers(partyData, layout.transform);
        }

        // Align runs after drawing so the newly added blocks are laid out as well.
        layout.Align();

        RefreshCounters(partyController);
    }

    /// <summary>
    /// A party leader sees the count followed by the localized maximum size, other members see only
    /// the count, and without a party the counter shows "0".
    /// </summary>
    void RefreshCounters(PartyLocator partyController)
    {
        if (partyController.HaveParty)
        {
            int membersCount = partyController.GetPartyMembersData().Count;

            if (partyController.PartyData.IsLocalPlayerLeader())
            {
                double maxPartyMembers = SkillsController.GetCurrentLobbySkills().Extract<string, double>("partyMaxMembers");
                membersCounter.text = string.Format("{0}{1}", membersCount, Lang.Format("ui.party.max_size", maxPartyMembers));
            }
            else
            {
                membersCounter.text = string.Format("{0}", membersCount);
            }
        }
        else
        {
            membersCounter.text = "0";
        }

        // The counter's text is processed first so that membersCounterS, anchored on all four
        // sides to membersCounter, follows its new size when the anchors update.
        membersCounter.ProcessText();
        membersCounterS.leftAnchor.rect = membersCounter;
        membersCounterS.rightAnchor.rect = membersCounter;
        membersCounterS.bottomAnchor.rect = membersCounter;
        membersCounterS.topAnchor.rect = membersCounter;
        membersCounterS.UpdateAnchors();
    }

    void InviteBlock_OnClicked()
    {
        NTVPartyInviteWindow.Show();
    }

    void DrawPartyMembers(List<PartyMember> members, Transform anchor)
    {
        for (int i = 0, len = members.Count; i < len; i++)
        {
            PartyMember member = members[i];
            // Each spawned block is reparented under the layout, and its scale and position are
            // reset before Init so Align starts from a known transform.
            var instance = _partyMembersPool.Spawn(memberPrefab.gameObject).GetComponent<NTVPartyMemberBlock>();
            instance.transform.SetParent(anchor);
            instance.transform.localScale = Vector3.one;
            instance.transform.localPosition = Vector3.zero;
            instance.Init(member);
            instance.SetAvatarClickAction(OnAvatarClickedAction);
            _blockInstances.Add(instance);
        }
    }

    /// <summary>
    /// A popup opens only in a party and only for someone other than the local player; the kick
    /// button is added only when the local player leads the party. A block without chat data is
    /// logged, and nothing opens.
    /// </summary>
    void OnAvatarClickedAction(NTVPartyMemberBlock clickedMember)
    {
        ChatDataVO chatData = clickedMember.PartyMemberData != null ? clickedMember.PartyMemberData.chatData : null;
        if (chatData != null)
        {
            var partyController = UserStorage.Get.CurrentParty;
            bool haveParty = partyController.HaveParty;
            bool isLeader = haveParty && partyController.PartyData.IsLocalPlayerLeader();

            if (haveParty && !chatData.IsSelf)
            {
                var popInfo = new PopupItemContainer(chatData, clickedMember.icon.transform.position, 0.7f);
                popInfo.AddCustomButton(NTVFriendsPopupWindow.CreateShowPlayerProfileButton(chatData));
                if (isLeader)
                {
                    popInfo.AddCustomButton(NTVFriendsPopupWindow.CreateKickFromPartyButton(chatData));
                }
                NTVFriendsPopupWindow.Show(popInfo);
            }
        }
        else
        {
            Logs.Add("Party member block is not initialized. ChatData is not found.", LoggerLevel.ERROR);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        // The cast relies on Show having queued an NTVPartyMainWindowParams.
        var windowParams = (NTVPartyMainWindowParams)BoundQueueItem.UserData;
        Init(windowParams);
    }

    protected override void OnHide(bool skipAnimation)
    {
        base.OnHide(false);

        // Disposing the pool releases the member blocks, and Init creates a new pool on the next
        // show.
        _partyMembersPool.Dispose();

        GlobalEvents.GetEvent<PartyCreatedEvent>().Unsubscribe(OnPartyCreated);
        GlobalEvents.GetEvent<PartyRemovedEvent>().Unsubscribe(OnPartyRemoved);
        GlobalEvents.GetEvent<PartyMemberAddedEvent>().Unsubscribe(OnPartyMemberAdded);
        GlobalEvents.GetEvent<PartyMemberRemovedEvent>().Unsubscribe(OnPartyMemberRemoved);
        GlobalEvents.GetEvent<PartyMemberUpdatedEvent>().Unsubscribe(OnPartyMemberUpdated);
        inviteBlock.onClicked -= InviteBlock_OnClicked;
    }
}
