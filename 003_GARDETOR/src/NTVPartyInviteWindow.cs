/*
 * Lists a button for each member of the user's clan whom the current party can invite, read from
 * the clan data when the window shows. A button runs the popup's group-invite action and then
 * hides the window.
 */
using evbenia.UI;
using GARDETOR.GOB;

/// <summary>
/// The user's clan members who can be invited to the user's party, a button each.
/// </summary>
public class NTVPartyInviteWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("NTVPartyInviteWindow");

    public UIGrid grid;
    public FastAndFuriousButton memberPrefab;

    public override int type
    {
        get { return windowType; }
    }

    public static void Show()
    {
        Create(windowType).Show(null);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The clan data is read straight from the current clan, so the user is expected to be in
        // one when this window shows.
        UserClanData clan = UserStorage.Get.CurrentClan.clanData;
        foreach (ClanMember member in clan.clanMembersMap.Values)
        {
            if (!ElmenexHelpers.IsValid(UserStorage.Get.CurrentParty.CanInviteToParty(member.chatData)))
            {
                continue;
            }
            PopupMetaItem invite = NTVFriendsPopupWindow.CreateInviteToGroupButton(member.chatData);
            FastAndFuriousButton button = Instantiate(memberPrefab, grid.transform);
            button.Title = member.chatData.nick;
            button.Click = () =>
            {
                // The invite action holds the party template id read when the button was made, so
                // the id is fixed when the window shows.
                invite.Action();
                TryHide();
            };
        }
        grid.Reposition();
    }
}
