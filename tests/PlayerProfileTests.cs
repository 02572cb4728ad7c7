/*
 * Opens another player's profile and builds the menu of actions on another player, using public
 * data fetched from the game server that StartedGame runs. PubData sends the public-data command
 * and steps the game loop until the answer is parsed. Every test calls it before it shows a window
 * or reads the action list. The constructor's Engine.Reset runs before each test, because xUnit
 * builds a new instance for every test, so windows and subscriptions from one test do not reach
 * the next.
 */
using System.Linq;
using evbenia.UI;
using PrideRen.EventModel;
using UnityEngine;
using Xunit;

/// <summary>
/// Another player's profile and the actions on another player, from their public data on the
/// stand-in game server.
/// </summary>
public class PlayerProfileTests
{
    public PlayerProfileTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// Gets a result by stepping the loop until the callback stores the parsed answer. pub stays
    /// null until then, and that null is the loop's exit test.
    /// </summary>
    internal static UserPubDataVO PubData(int userId)
    {
        UserPubDataVO pub = null;
        new GetUserPubDataLuasrvCommand(userId).PrepareAndSend(answer => pub = GetUserPubDataLuasrvCommand.Parse(answer));
        StartedGame.RunUntil(() => pub != null);
        return pub;
    }

    [Fact]
    public void ProfileShowsThePlayersIdentityStatsLeagueAndGear()
    {
        using (new StartedGame())
        {
            UserPubDataVO scout = PubData(11);
            OtherUserProfileLoadedEventArgs loaded = null;
            // The subscription is made before Show because loaded is read later without any more
            // loop steps, so the event must arrive while Show runs.
            GlobalEvents.GetEvent<OtherUserProfileLoadedEvent>().Subscribe(args => loaded = args, true);

            OtherPlayerProfileWindow.Show(0, scout);

            var window = (OtherPlayerProfileWindow)WindowManager.Get.GetFirstShownWindowOfType(OtherPlayerProfileWindow.windowType);
            PlayerInfoPanel panel = window.otherProfilePanel;
            // The nick line holds the name, then the level 4 inside an NGUI colour tag, then an
            // info icon and two trailing spaces, all of which the label keeps.
            Assert.Equal("Scout [ffd200]" + CustomFont.LevelIcon + "4[-] " + CustomFont.InfoIcon + "  ", panel.playerNick.text);
            Assert.Equal("[OWL] Night Owls", panel.playerClanTagAndName.text);
            // The nine labels are read in this order: total, wins, losses, kills, deaths, assists,
            // best score, most kills and league points. The total of 40 equals 25 wins plus 15
            // losses.
            Assert.Equal(new[] { "40", "25", "15", "120", "60", "30", "2400", "31", "1500" }, new[] { panel.totallValueLabel, panel.winValueLabel,
                panel.looseValueLabel, panel.killsValueLabel, panel.deathsValueLabel, panel.assistValueLabel, panel.bestScoreValueLabel,
                panel.mostKillsValueLabel, panel.leaguiPoints }.Select(label => label.text));
            // The ratios come from the stats above: 25 / 15 shows as 1.67 and 120 / 60 shows as 2.
            // The third centre label is 7260 formatted by Utils.TimeToString.
            Assert.Equal(("1.67", "2", Utils.TimeToString(7260, true)), (panel.winLoose.centerLabel.text, panel.killDeath.centerLabel.text, panel.statisticks.centerLabel.text));
            Assert.Equal(NGUIText.ParseColor("c0c0c0"), panel.leagueIcon.color);
            Assert.Equal(("Carbine", "1"), (panel.weaponSlot.itemName.text, panel.weaponSlot.rankLabel.text));
            // The hat slot holds no item, so it shows the placeholder text.
            Assert.Equal("No weapon", panel.hatSlot.itemName.text);
            // Single fails the test unless exactly one meta item came with the loaded event.
            Assert.Equal(101, loaded.metaItems.Single().Item.id);

            // Achievements is listed second, but it is disabled and carries a coming-soon tooltip.
            var menu = window.LeftMenu.Grid.GetComponentsInChildren<IconMenuElement>();
            Assert.Equal(new[] { "Profile", "Achievements" }, menu.Select(item => item.Title.text));
            Assert.False(menu[1].Button.isEnabled);
            Assert.NotNull(menu[1].GetComponent<ComingSoonTooltip>());
        }
    }

    [Fact]
    public void ThePopupsProfileButtonShowsThePlayersProfile()
    {
        using (new StartedGame())
        {
            // The popup is built for user 12 with a Profile button added. The click must first
            // fetch that user's data, which is why the test waits for the window instead of
            // asserting right after the click.
            var container = new PopupItemContainer(new GARDETOR.GOB.Codegen.ChatDataVO { userId = 12, nick = "Falcon" }, Vector2.zero);
            container.AddCustomButton(NTVFriendsPopupWindow.CreateShowPlayerProfileButton(container.ChatData));
            NTVFriendsPopupWindow.Show(container);
            StoreTests.Click(WindowManager.Get.GetFirstShownWindowOfType(NTVFriendsPopupWindow.windowType).GetComponentsInChildren<FastAndFuriousButton>()
                .Single(button => button.Title == "Profile"));
            StartedGame.RunUntil(() => WindowManager.Get.HasShownWindow(OtherPlayerProfileWindow.windowType));

            var window = (OtherPlayerProfileWindow)WindowManager.Get.GetFirstShownWindowOfType(OtherPlayerProfileWindow.windowType);
            Assert.StartsWith("Falcon ", window.otherProfilePanel.playerNick.text);
            // Opening the profile also closes the popup.
            Assert.False(WindowManager.Get.HasWindow(NTVFriendsPopupWindow.windowType));
        }
    }

    /// <summary>
    /// Returns the titles in the order the context menu gives them. The tests index into the same
    /// list with GetUserActionList, so positions matter.
    /// </summary>
    private static string[] Actions(UserPubDataVO pub)
    {
        return ContextMenuData.Get.GetUserActionList(pub).Select(action => action.Text).ToArray();
    }

    [Fact]
    public void AClanLeaderInvitesAStrangerAndMayRemoveAMember()
    {
        using (var game = new StartedGame())
        {
            // Creating the clan makes the signed-in user a member only after the server answers,
            // hence the wait on isClanMember.
            ClanViewController clan = UserStorage.Get.CurrentClan;
            clan.createClan.Do(new ClanCreateCommandData("Iron Wolves", 1, ClanCreateCommandData.JoinModes.None, "IRW", 1, 0));
            StartedGame.RunUntil(() => clan.isClanMember);

            UserPubDataVO falcon = PubData(12);
            // User 12 is not in this clan yet, so only Complain and Invite to clan are offered.
            Assert.Equal(new[] { "Complain", "Invite to clan" }, Actions(falcon));
            // Index 1 is Invite to clan, as the assertion above shows.
            ContextMenuData.Get.GetUserActionList(falcon)[1].Call(falcon);
            ChatTests.Flush();
            // The invite is accepted on the server's side, as if user 12 had answered it.
            game.Game.ResolveClanInvite(game.State.Users.Find(u => u.Id == 12), clan.clanData.id, true);
            StartedGame.RunUntil(() => clan.GetMemberByUserId(12) != null);

            // The data is fetched again because the earlier copy predates the membership.
            falcon = PubData(12);
            Assert.Equal(new[] { "Complain", "Clan info", "Remove from clan", "Make clan leader" }, Actions(falcon));
            // For user 11 the list ends at Clan info, with neither remove nor promote.
            Assert.Equal(new[] { "Complain", "Clan info" }, Actions(PubData(11)));

            // Index 2 is Remove from clan. Once user 12 is gone, the member count falls back to 1.
            ContextMenuData.Get.GetUserActionList(falcon)[2].Call(falcon);
            StartedGame.RunUntil(() => clan.GetMemberByUserId(12) == null);
            Assert.Equal(1, clan.clanData.membersCnt);
        }
    }
}
