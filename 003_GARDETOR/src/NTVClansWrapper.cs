/*
 * Drives the clan chat panel. Initialize checks clan membership once. Without a clan, it shows a
 * notice and a find-clan button, hides the input area and stops there. With a clan, it reads the
 * limits from clan settings, sorts and clamps the clan chat history, subscribes to
 * ChatMessageEvent and spawns one pooled NTVClanChatBlock per message. Live messages are inserted
 * as first siblings and the layout is realigned. Sending checks length and cooldown before issuing
 * a command. Terminate unsubscribes, detaches the avatar handlers and disposes the pool.
 */
using System.Collections.Generic;
using PrideRen.EventModel;
using GARDETOR.GOB.Utilities;
using UnityEngine;

public class NTVClansWrapper : NeoContentWrapper
{
    public NTVMessagesWindow parentWindow;
    public UIAnimationController slidingAnimator;

    [Header("ChatInput")]
    public UIInput input;
    public UISprite inputBG;
    public UIButton send;
    public UILabel sendText;
    public UILabel symbolsLeft;
    public UIWidget enterArea;

    [Header("ChatOutput")]
    public NTVClanChatBlock chatMessagePrefab;
    public NTVWidgetLayout chatContent;
    public UIScrollView scroll;
    public UILabel noClanNotificationText;
    public UIButton findClanButton;
    public UILabel findClanButtonText;

    /// <summary>
    /// Set once in Initialize; SetVisible relies on it to choose between the input controls and the
    /// no-clan notice.
    /// </summary>
    private bool _hasClan;
    private int _messagesLimit;
    private int _messageLengthLimit;
    private float _silentTime;
    /// <summary>
    /// This starts at 0, so the first send passes only once Time.time exceeds _silentTime.
    /// </summary>
    private float _lastSendTime;
    private ObjectPool _chatPool;
    /// <summary>
    /// Holds every spawned block so Terminate can detach OnAvatarClicked from each one.
    /// </summary>
    private List<NTVClanChatBlock> _chatBlocks;

    /// <summary>
    /// Increments for each generated placeholder message and gives each one a distinct nick and
    /// time.
    /// </summary>
    private int _fakeCounter;

    private Color _onColor = new Color(1f, 1f, 1f, 0.5f);
    private Color _offColor = new Color(0.25f, 0.25f, 0.25f, 0.5f);

    public override void SetVisible(bool visible, bool useAnimator = true)
    {
        base.SetVisible(visible, useAnimator);
        if (visible)
        {
            slidingAnimator.PlayState(UIAnimationState.UIAnimationStates.OnElementShow);
        }

        // Input and send work only while the panel is visible and the user belongs to a clan. The
        // no-clan widgets follow the opposite rule.
        input.enabled = visible && _hasClan;
        send.enabled = visible && _hasClan;
        noClanNotificationText.gameObject.SetActive(visible && !_hasClan);
        findClanButton.gameObject.SetActive(visible && !_hasClan);

        // The send label copies the background colour, so both dim together.
        inputBG.color = visible && _hasClan ? _onColor : _offColor;
        sendText.color = inputBG.color;
    }

    protected override void Initialize()
    {
        base.Initialize();
        _hasClan = UserStorage.Get.CurrentClan.isClanMember;
        _chatPool = new ObjectPool();
        _chatBlocks = new List<NTVClanChatBlock>();

        // The early return skips the subscription and the history, so the limits stay 0 and
        // _chatBlocks stays empty.
        if (!_hasClan)
        {
            noClanNotificationText.text = Lang.Text("window.clan_chat.unable_to_chat_without_clan");
            findClanButtonText.text = Lang.Text("window.clan_chat.find_clan");
            sendText.text = Lang.Text("window.clan_chat.send");

            EventDelegate.Set(findClanButton.onClick, FindClanButtonHandler);
            enterArea.gameObject.SetActive(false);
            return;
        }

        _messagesLimit = ContentMap.Instance.clanSettings.Value.clanChatMsgCount;
        _messageLengthLimit = ContentMap.Instance.clanSettings.Value.lengthChatMsg;
        input.characterLimit = _messageLengthLimit;
        // The cooldown is stored in seconds as a float, so it can be compared with Time.time
        // differences in SendButtonHandler.
        _silentTime = System.Convert.ToSingle(ContentMap.Instance.clanSettings.Value.timeBetweenMsg);

        var fetchedHistory = GlobalChatController.Get.FetchHistory(ChatPreset.Clan);
        var sortedHistory = SortHistory(fetchedHistory);
        // Clamping runs after sorting, so the first _messagesLimit entries in CompareMessage order
        // are kept.
        var clampedHistory = ClampHistory(sortedHistory, _messagesLimit);

        GlobalEvents.GetEvent<ChatMessageEvent>().Subscribe(OnChatMessage);
        EventDelegate.Set(send.onClick, SendButtonHandler);
        // Pressing Enter and clicking the button share the same validation and send path.
        EventDelegate.Set(input.onSubmit, SendButtonHandler);
        EventDelegate.Set(input.onChange, OnInputChange);

        var historyLength = clampedHistory.Count;
        for (int i = 0; i < historyLength; i++)
        {
            var messageData = clampedHistory[i];
            // History is added without moving siblings, so blocks keep the sorted list order.
            AddMessageInstance(messageData, false);
        }
        chatContent.Align();
    }

    private void FindClanButtonHandler()
    {
        parentWindow.TryHide();
        NTVClanListWindow.Show();
    }

    private void OnInputChange()
    {
        // Shows the remaining characters above a localized label. For example, a limit of 200 with
        // 15 characters typed shows 185.
        symbolsLeft.text = $"{_messageLengthLimit - input.value.Length}{System.Environment.NewLine}{Lang.Text("window.clans.symbols_left")}";
    }

    private List<ChatMessageVO> ClampHistory(List<ChatMessageVO> history , int messagesLimit)
    {
        // Returns a new list of the first messagesLimit items when the history is longer;
        // otherwise it returns the same list instance.
        return history.Count > messagesLimit ? history.GetRange(0, messagesLimit) : history;
    }

    private List<ChatMessageVO> SortHistory(List<ChatMessageVO> history)
    {
        // Sorts the fetched list in place and returns that same list.
        history.Sort(ChatMessageVO.CompareMessage);
        return history;
    }

    private void AddMessageInstance(ChatMessageVO messageData, bool siblingReposition)
    {
        var errorMember = UserStorage.Get.CurrentClan.GetMemberByUserId(messageData.userId);
        // Messages from users not found in the clan are logged and skipped, so
        // NTVClanChatBlock.Init never gets a missing member.
        if (errorMember == null)
        {
            Logs.Add($"Error when loading clan chat member. No user found with id {messageData.userId}", LoggerLevel.ERROR);
            return;
        }

        // Reparented pooled objects get their scale and position reset so every block starts from
        // the layout's origin.
        var messageInstance = _chatPool.Spawn(chatMessagePrefab.gameObject).GetComponent<NTVClanChatBlock>();
        messageInstance.transform.SetParent(chatContent.transform);
        messageInstance.transform.localScale = Vector3.one;
        messageInstance.transform.localPosition = Vector3.zero;
        // Dragging on a block scrolls the chat view.
        messageInstance.GetComponent<UIDragScrollView>().scrollView = scroll;

        if (siblingReposition)
        {
            // Live messages are moved to the front of the children, while history blocks keep
            // their appended order.
            messageInstance.transform.SetAsFirstSibling();
        }

        messageInstance.Init(messageData);
        // Attached on every spawn and removed in Terminate.
        messageInstance.AvatarClicked += OnAvatarClicked;
        _chatBlocks.Add(messageInstance);
    }

    private void OnAvatarClicked(NTVClanChatBlock clickedBlock)
    {
        var clanController = UserStorage.Get.CurrentClan;
        var partyLocator = UserStorage.Get.CurrentParty;
        var targetMember = clanController.GetMemberByUserId(clickedBlock.AssociatedData.userId);
        if (targetMember == null)
        {
            return;
        }
        var targetChatData = targetMember.chatData;

        var avatarPosition = clickedBlock.avatar.transform.position;
        var targetData = new PopupItemContainer(targetChatData, avatarPosition);
        var showProfile = NTVFriendsPopupWindow.CreateShowPlayerProfileButton(targetData.ChatData);
        targetData.AddCustomButton(showProfile);

        var isMeClanMember = clanController.isClanMember;
        var isMeClanLeader = clanController.isClanLeader;
        var target_clan = targetChatData.clanInfo;
        // A non-null clanInfo is what counts as the target being online in a clan.
        var isClanMemberOnline = target_clan != null;
        var isTargetSelf = targetChatData.userId == UserStorage.Get.CurrentUser.id;

        var partyPermission = partyLocator.CanInviteToParty(targetChatData);
        if (partyPermission.IsOk && partyPermission.Ok.Value)
        {
            var invitePlayerToPartyButton = NTVFriendsPopupWindow.CreateInviteToGroupButton(targetData.ChatData);
            targetData.AddCustomButton(invitePlayerToPartyButton);
        }
        else
        {
            targetChatData.possibleError = partyPermission.Err.Value;
            targetData.AddCustomButton(NTVFriendsPopupWindow.CreateInviteToGroupButtonBlocked(targetChatData));
        }

        if (isMeClanMember && isClanMemberOnline && clanController.clanData.id == target_clan.clanId && !isTargetSelf)
        {
            if (isMeClanLeader)
            {
                var clanMemberData = clanController.GetMemberByUserId(targetChatData.userId);
                var kickPermission = clanController.removeMember.CanUse(clanMemberData);
                if (kickPermission.IsOk && kickPermission.Ok.Value)
                {
                    var kickFromClanButton = NTVFriendsPopupWindow.CreateKickFromClanButton(targetData.ChatData);
                    targetData.AddCustomButton(kickFromClanButton);
                }
            }
        }

        NTVFriendsPopupWindow.Show(targetData);
    }

    private void SendButtonHandler()
    {
        var text = input.value;
        var textOk = !string.IsNullOrEmpty(text) && (text.Length <= _messageLengthLimit);
        // The check is strict. With a 5 s cooldown and a last send at 10 s, a send at 14 s is
        // refused and one at 15.1 s passes.
        var sendingTimeOk = Time.time - _lastSendTime > _silentTime;

        if (_hasClan && textOk && sendingTimeOk)
        {
            var chatChannels = ChatChannels.Get(ChatChannels.Types.Clan);
            // Nothing is added locally here; blocks appear only through OnChatMessage.
            new SendChatMessageLuasrvCommand(text, chatChannels.code).PrepareAndSend();
            input.value = string.Empty;
            _lastSendTime = Time.time;
        }

        // The two warnings are independent, so an invalid text sent during the cooldown shows
        // both.
        if (!textOk)
        {
            var notification = Lang.Text("window.chat.invalidmessage.text");
            NeoNotificationWidget.instance.Show(notification, null, 4f);
        }

        if (!sendingTimeOk)
        {
            var notification = Lang.Text("window.chat.requestlimit.text");
            NeoNotificationWidget.instance.Show(notification, null, 4f);
        }
    }

    void OnChatMessage(ChatMessageEventArgs chatMessage)
    {
        // Incoming messages are not filtered by the clamp limit, so the list can grow past
        // _messagesLimit.
        AddMessageInstance(chatMessage.ChatMessage, true);
        chatContent.Align();
    }

    protected override void Terminate()
    {
        // Unsubscribing first stops new blocks from spawning while the pool is torn down. The base
        // call runs last.
        GlobalEvents.GetEvent<ChatMessageEvent>().Unsubscribe(OnChatMessage);

        var blocksCount = _chatBlocks.Count;
        for (int i = 0; i < blocksCount; i++)
        {
            var block = _chatBlocks[i];
            block.AvatarClicked -= OnAvatarClicked;
        }
        _chatBlocks.Clear();

        _chatPool.Dispose();
        base.Terminate();
    }

    /// <summary>
    /// Builds count placeholder messages through CreateFakeMessage.
    /// </summary>
    private List<ChatMessageVO> CreateFakeChatMessages(int count)
    {
        var returnValue = new List<ChatMessageVO>();
        for (int i = 0; i < count; i++)
        {
            var message = CreateFakeMessage();
            returnValue.Add(message);
        }

        return returnValue;
    }

    private ChatMessageVO CreateFakeMessage()
    {
        // Each placeholder has its nick built from the counter and Time.time, and the counter as
        // its time value.
        var message = new ChatMessageVO(null);
        message.nick = $"Message #{_fakeCounter} at {Time.time}";
        message.time = _fakeCounter;
        _fakeCounter++;

        return message;
    }
}
