using System.Linq;
using evbenia.UI;
using PrideRen.EventModel;
using StandInServers;
using UnityEngine;
using Xunit;

/// <summary>
/// The party window, its invite window and the party invite mail against the stand-in game server.
/// </summary>
public class PartyWindowTests
{
    public PartyWindowTests()
    {
        Engine.Reset();
    }

    private static NTVPartyMainWindow ShowParty()
    {
        NTVPartyMainWindow.Show();
        return (NTVPartyMainWindow)WindowManager.Get.GetFirstShownWindowOfType(NTVPartyMainWindow.windowType);
    }

    private static string[] Members(NTVPartyMainWindow window)
    {
        return window.layout.GetComponentsInChildren<NTVPartyMemberBlock>().Select(block => block.nick.text).ToArray();
    }

    private static User ServerUser(StartedGame game, int id)
    {
        return game.State.Users.Find(u => u.Id == id);
    }

    /// <summary>
    /// The user leads a new clan that player 12 has joined on the user's invite.
    /// </summary>
    internal static ClanViewController ClanWithMember(StartedGame game)
    {
        ClanViewController clan = UserStorage.Get.CurrentClan;
        clan.createClan.Do(new ClanCreateCommandData("Iron Wolves", 1, ClanCreateCommandData.JoinModes.None, "IRW", 1, 0));
        StartedGame.RunUntil(() => clan.isClanMember);
        // The invite goes out, the server accepts it on player 12's behalf, and the helper waits
        // for the member to appear in the clan.
        clan.invite.Do(new ClanInviteData(PlayerProfileTests.PubData(12), true));
        ChatTests.Flush();
        game.Game.ResolveClanInvite(ServerUser(game, 12), clan.clanData.id, true);
        StartedGame.RunUntil(() => clan.GetMemberByUserId(12) != null);
        return clan;
    }

    [Fact]
    public void AClanMemberInvitedFromTheWindowMakesTheUserLeaderWhoMayPlay()
    {
        using (var game = new StartedGame())
        {
            ClanWithMember(game);

            var window = ShowParty();
            // Without a party, the invite block shows and the action button reads Play.
            Assert.True(window.inviteBlock.gameObject.activeSelf);
            Assert.Equal("Play", window.actionButtonLabel.text);
            MessagesWindowTests.Click(window.inviteBlock.button);
            var invite = (NTVPartyInviteWindow)WindowManager.Get.TopWindow.Window;
            // Player 12 is the only candidate in the invite grid.
            var falcon = invite.grid.GetComponentsInChildren<FastAndFuriousButton>().Single();
            Assert.Equal("Falcon", falcon.Title);
            falcon.Click();
            StartedGame.RunUntil(() => UserStorage.Get.CurrentParty.HaveParty);

            // Inviting creates a party holding only the user, with a count of 1/4, while the
            // invite stays pending on the server.
            Assert.Equal(new[] { UserStorage.Get.CurrentUser.nick }, Members(window));
            Assert.Equal("1/4", window.membersCounter.text);
            Assert.Contains((12, UserStorage.Get.CurrentUser.id), game.State.PartyInvites);
            GroupFightAnaliticsEvent.Args played = null;
            GlobalEvents.GetEvent<GroupFightAnaliticsEvent>().Subscribe(args => played = args, true);
            MessagesWindowTests.Click(window.actionButton);
            // Play starts a group fight with one member.
            Assert.Equal((GroupFightAnaliticsEvent.GroupFightEventType.StartFight, 1), (played.CurrentGroupFightEventType, played.PartyMembers));
        }
    }

    [Fact]
    public void AnAcceptedInviteMailJoinsTheInvitersPartyWhichTheUserMayLeave()
    {
        using (var game = new StartedGame())
        {
            game.Game.InviteToParty(ServerUser(game, 11), UserStorage.Get.CurrentUser.id, 0);
            // The invite arrives as a third news mail beside the two news items.
            StartedGame.RunUntil(() => MailController.Get.GetMessages(MailMessageVO.Types.News).Count == 3);
            var mail = MessagesWindowTests.ShowMessages().GetComponentsInChildren<NTVNewsBlock>().First(b => b.header.text == "Party invite");
            MessagesWindowTests.Click(mail.expandButton);
            // The yes button appears only once the mail is expanded.
            Assert.True(mail.yes.gameObject.activeInHierarchy);
            MessagesWindowTests.Click(mail.yes);
            StartedGame.RunUntil(() => UserStorage.Get.CurrentParty.MembersInParty() == 2);
            // Accepting removes the invite mail.
            Assert.Equal(2, MailController.Get.GetMessages(MailMessageVO.Types.News).Count);

            var window = ShowParty();
            // The ordering puts Scout first, since false sorts before true, so the check doesn't
            // depend on the window's order.
            Assert.Equal(new[] { "Scout", UserStorage.Get.CurrentUser.nick }, Members(window).OrderBy(nick => nick != "Scout"));
            Assert.Equal("2", window.membersCounter.text);
            // The joined party shows a count of 2 and no invite block.
            Assert.False(window.inviteBlock.gameObject.activeSelf);

            MessagesWindowTests.Click(window.leaveButton);
            StartedGame.RunUntil(() => !UserStorage.Get.CurrentParty.HaveParty);
            Assert.Equal("You left the party", NeoNotificationWidget.instance.label.text);
            Assert.False(WindowManager.Get.HasWindow(NTVPartyMainWindow.windowType));
            // Leaving closes the party window, and the server keeps no party.
            Assert.Empty(game.State.Parties);
        }
    }
}
