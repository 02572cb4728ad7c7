/*
 * Window with a two-entry nested menu for news and invites. Each menu index maps to a text key, a
 * notification type and a content panel index. Show packs the parameters into the window queue,
 * and OnShow reads them back, runs Init and publishes updates for both mail notification types.
 * News is marked viewed in Init and again whenever the window becomes active.
 */
using System.Collections.Generic;
using evbenia.UI;
using UnityEngine;

public class NTVMessagesWindow : BaseWindow
{
    /// <summary>
    /// The window type id is hashed from the name once, and the type property returns it for every
    /// instance.
    /// </summary>
    public static int windowType = BaseWindow.windowTypesHash.GetHash("NTVMessagesWindow");

    [Header("Navigation Stuff")]
    public NestedMenu navigationMenu;
    public UnityEngine.Transform selectionMarker;

    [Header("LocalizationStuff")]
    public UILabel newMessagesLabel;
    public UILabel inputPlaceholderLabel;
    public UILabel sendButtonLabel;

    /// <summary>
    /// Must match the keys of both dictionaries below. An index without an entry throws in
    /// OnNavItemSetup or OnNavItemClick.
    /// </summary>
    private int _navigationOptionsTotal = 2;

    private static Dictionary<int, string> _textCodesByItemType = new Dictionary<int, string>
    {
        {0, "window.messages.news.menuitem"},
        {1, "window.messages.invites.menuitem"},
    };

    private static Dictionary<int, NotificationUpdateEvent.NotificationTypes> _notifTypeByNum = new Dictionary<int, NotificationUpdateEvent.NotificationTypes>
    {
        {0, NotificationUpdateEvent.NotificationTypes.MailNews},
        {1, NotificationUpdateEvent.NotificationTypes.MailNotice},
    };

    public override int type
    {
        get { return windowType; }
    }

    public static void Show(bool startWithChat = false)
    {
        var windowParameters = new NTVMessagesWindowParams(startWithChat);
        Create(windowType).Show(windowParameters);
    }

    private void Init(NTVMessagesWindowParams windowParameters)
    {
        // All panels are disabled before the menu selects its first element, so only the chosen
        // panel is shown.
        ContentWrapperController.DisableAll();
        LocalizationInit();
        navigationMenu.Initialize(_navigationOptionsTotal, OnNavItemSetup, OnNavItemClick, OnNavItemSelected);
        navigationMenu.SelectElement(0, 0, false);
        MailController.Get.MarkNewsAsViewed();
    }

    void OnNavItemSelected(bool isSelected, bool j, NestedMenuElement menuElement)
    {
        MSGWindowMenuItem item = (MSGWindowMenuItem) menuElement;
        item.ChangeState(isSelected);
        if (isSelected)
        {
            // The marker moves only for the element becoming selected.
            UpdateSelectionMarkerPosition(menuElement);
        }
    }
    void UpdateSelectionMarkerPosition(NestedMenuElement menuElement)
    {
        // Converting through Vector2 keeps the marker's x, takes the item's y and resets z to 0.
        UnityEngine.Vector2 pick = selectionMarker.localPosition;
        pick.y = menuElement.transform.localPosition.y;
        selectionMarker.localPosition = pick;
    }

    private void LocalizationInit()
    {
        inputPlaceholderLabel.text = Lang.Text("window.messages.messageplaceholder.label");
        sendButtonLabel.text = Lang.Text("window.messages.send.button");
    }

    private void OnNavItemSetup(int i, int j, NestedMenuElement menuElement)
    {
        var item = (MSGWindowMenuItem) menuElement;
        var text = Lang.Text(_textCodesByItemType[i]);
        var notificationType = _notifTypeByNum[i];
        item.Init(text, notificationType);
    }

    private void OnNavItemClick(int i, int j)
    {
        // The menu index doubles as the content panel index, and the header shows the same menu
        // text.
        ContentWrapperController.SwitchPanel(i, this);
        newMessagesLabel.text = Lang.Text(_textCodesByItemType[i]);
    }

    protected override void OnShow()
    {
        base.OnShow();

        var windowParameters = (NTVMessagesWindowParams) BoundQueueItem.UserData;
        Init(windowParameters);

        // Published after Init has marked news as viewed.
        PrideRen.EventModel.GlobalEvents.GetEvent<NotificationUpdateEvent>().Publish(new NotificationUpdateEvent.Args(NotificationUpdateEvent.NotificationTypes.MailNews));
        PrideRen.EventModel.GlobalEvents.GetEvent<NotificationUpdateEvent>().Publish(new NotificationUpdateEvent.Args(NotificationUpdateEvent.NotificationTypes.MailNotice));
    }

    public override void OnBecameActive(WindowQueueItem swapQueueItem)
    {
        base.OnBecameActive(swapQueueItem);
        MailController.Get.MarkNewsAsViewed();
    }

    protected override void OnHide(bool skipAnimation)
    {
        // skipAnimation is ignored, and false is always passed.
        base.OnHide(false);
    }
}
