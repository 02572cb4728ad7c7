/*
 * Builds the context popup for a player. Static factories each make a PopupMetaItem that pairs a
 * localized title with an action; the action sends a server command or opens a window. Callers
 * collect these items into a PopupItemContainer and pass it to Show. OnShow places and scales the
 * panel from the container, shows the nick and, if asked, the VK icon, and makes one button per
 * item in the container's order.
 */
using evbenia.UI;
using GARDETOR.GOB.Codegen;
using UnityEngine;

/// <summary>
/// A popup by a player's picture with the player's nick and a button for each action on them; a
/// click runs the action and closes the popup.
/// </summary>
public class NTVFriendsPopupWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("NTVFriendsPopupWindow");

    [SerializeField]
    private Transform _panel;

    [SerializeField]
    private UILabel _nickLabel;

    [SerializeField]
    private UIWidget _vkIcon;

    [SerializeField]
    private UIGrid _buttonsGrid;

    [SerializeField]
    private FastAndFuriousButton _buttonPrefab;

    public override int type
    {
        get { return windowType; }
    }

    public static void Show(PopupItemContainer container)
    {
        Create(windowType).Show(container);
    }

    /// <summary>
    /// The player's profile, shown with their public data once it comes.
    /// </summary>
    public static PopupMetaItem CreateShowPlayerProfileButton(ChatDataVO player)
    {
        // The action asks the server for the player's public data. The profile window opens from
        // the parsed answer in the callback, so it appears only after the reply.
        return new PopupMetaItem(Lang.Text("window.profile.btn.profile"), () => new GetUserPubDataLuasrvCommand(player.userId)
            .PrepareAndSend(answer => OtherPlayerProfileWindow.Show(0, GetUserPubDataLuasrvCommand.Parse(answer))));
    }

    /// <summary>
    /// The player's clan; the clans window sets its action.
    /// </summary>
    public static PopupMetaItem CreateShowClanProfileButton(ChatDataVO player)
    {
        // With a null action, the button OnShow makes for this item only hides the popup.
        return new PopupMetaItem(Lang.Text("ui.context.party.get_clan_data"), null);
    }

    public static PopupMetaItem CreateInviteToGroupButton(ChatDataVO player)
    {
        // The party is read when the button is made, not when it is clicked. With no party data
        // the invite is sent with template id 0.
        UserPartyData party = UserStorage.Get.CurrentParty.PartyData;
        return new PopupMetaItem(Lang.Text("ui.context.party.invite"),
            () => new PartyInviteLuasrvCommand { userId = player.userId, typeTplId = party != null ? party.typeTplId : 0 }.PrepareAndSend());
    }

    /// <summary>
    /// The party invite the player cannot get; a click tells why (possibleError).
    /// </summary>
    public static PopupMetaItem CreateInviteToGroupButtonBlocked(ChatDataVO player)
    {
        // Nothing is sent to the server; a click only shows a notification.
        return new PopupMetaItem(Lang.Text("ui.context.party.invite"), () => NeoNotificationWidget.instance.Show(player.possibleError));
    }

    public static PopupMetaItem CreateKickFromPartyButton(ChatDataVO player)
    {
        return new PopupMetaItem(Lang.Text("ui.context.party.remove"), () => UserStorage.Get.CurrentParty.RemovePlayer(player));
    }

    public static PopupMetaItem CreateKickFromClanButton(ChatDataVO player)
    {
        // The clan controller is captured now. The member is looked up by user id only when the
        // button is clicked.
        ClanViewController clan = UserStorage.Get.CurrentClan;
        return new PopupMetaItem(Lang.Text("ui.context.clan.remove_from_clan"), () => clan.removeMember.Do(clan.GetMemberByUserId(player.userId)));
    }

    public static PopupMetaItem CreateInviteToClanButton(ChatDataVO player)
    {
        return new PopupMetaItem(Lang.Text("ui.context.clan.invite_to_clan"), () => new ClanInviteLuasrvCommand(player.userId).PrepareAndSend());
    }

    public static PopupMetaItem CreateInviteToFriends(ChatDataVO player)
    {
        return new PopupMetaItem(Lang.Text("ui.context.friends.invite"), () => new SendFriendInviteLuasrvCommand { userId = player.userId }.PrepareAndSend());
    }

    public static PopupMetaItem CreateRemoveFromFriends(ChatDataVO player)
    {
        return new PopupMetaItem(Lang.Text("ui.context.friends.remove"), () => new DeleteFriendLuasrvCommand { friendId = player.userId }.PrepareAndSend());
    }

    protected override void OnShow()
    {
        base.OnShow();
        var container = (PopupItemContainer)showParams;
        _panel.position = container.Position;
        _panel.localScale = Vector3.one * container.Scale;
        _nickLabel.text = container.ChatData.nick;
        _vkIcon.alpha = container.ShowVKIcon ? 1f : 0f;
        foreach (PopupMetaItem item in container.Buttons)
        {
            // New buttons are made under the grid each time the popup shows. Reposition below lays
            // them out after all of them are added.
            FastAndFuriousButton button = Instantiate(_buttonPrefab, _buttonsGrid.transform);
            button.Title = item.Title;
            // A local copy for each pass of the loop, so each button's closure runs its own item.
            PopupMetaItem clicked = item;
            button.Click = () =>
            {
                // The popup hides before the action runs. With a null action, such as the clan
                // profile button's, the click only hides.
                TryHide();
                if (clicked.Action != null)
                {
                    clicked.Action();
                }
            };
        }
        _buttonsGrid.Reposition();
    }
}
