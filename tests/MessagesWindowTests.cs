using System.Collections.Generic;
using System.Linq;
using evbenia.UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The messages window against the stand-in game server: the news tab from the user's mail.
/// </summary>
public class MessagesWindowTests
{
    public MessagesWindowTests()
    {
        Engine.Reset();
    }

    internal static NTVMessagesWindow ShowMessages()
    {
        NTVMessagesWindow.Show();
        // Show doesn't return the window, so it is fetched as the first shown window of its type.
        return (NTVMessagesWindow)WindowManager.Get.GetFirstShownWindowOfType(NTVMessagesWindow.windowType);
    }

    internal static void Click(Component button)
    {
        // DontRequireReceiver keeps a click on an object without an OnClick handler from raising
        // an error.
        button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    private static NTVNewsBlock[] Blocks(NTVMessagesWindow window)
    {
        var anchor = window.GetComponentInChildren<NTVNewsWrapper>().newsAnchor.transform;
        // Only blocks directly under the news anchor count, so blocks nested deeper are left out.
        return window.GetComponentsInChildren<NTVNewsBlock>().Where(b => b.transform.parent == anchor).ToArray();
    }

    [Fact]
    public void NewsShowNewestFirstWithTheUnreadCountAndAreThenViewed()
    {
        using (new StartedGame())
        {
            var window = ShowMessages();
            var wrapper = window.GetComponentInChildren<NTVNewsWrapper>();
            var blocks = Blocks(window);

            // The newer item comes first, and each body carries NGUI colour markup around its
            // trimmed text.
            Assert.Equal(new[] { "[000000]Servers restart at night[-]", "[000000]Season two...[-]" }, blocks.Select(b => b.bodyTrimmed.text));
            Assert.Equal("Season news", blocks[0].header.text);
            Assert.Equal("2", wrapper.newMessagesCounter.text);
            Assert.True(blocks[1].newBadge.gameObject.activeSelf);
            // Opening the window stores the newsViewed value, so the next opening counts no unread
            // items.
            Assert.Equal("1700100000", CustomDataController.Get.GetValue("newsViewed"));
            var tabs = window.navigationMenu.Grid.GetComponentsInChildren<MSGWindowMenuItem>(true);
            Assert.Equal(new[] { "News", "Invites" }, tabs.Select(tab => tab.title.text));
            Assert.False(tabs[0].badge.gameObject.activeSelf);

            window.Hide();
            window = ShowMessages();
            Assert.Equal("0", window.GetComponentInChildren<NTVNewsWrapper>().newMessagesCounter.text);
            Assert.False(Blocks(window)[1].newBadge.gameObject.activeSelf);
        }
    }

    [Fact]
    public void NewsExpandsOpensItsLinkAndCollapses()
    {
        using (new StartedGame())
        {
            var block = Blocks(ShowMessages())[1];
            // Expanding swaps the trimmed body for the full one and sets the wrapper to the layout
            // height plus shiftHeight.
            Click(block.expandButton);
            Assert.True(block.bodyExpanded.gameObject.activeSelf);
            Assert.False(block.bodyTrimmed.gameObject.activeSelf);
            Assert.Equal(block.layout.Height + block.shiftHeight, block.wrapper.height);

            // The click position comes from UICamera.lastHit. Local (-46, 26) in the expanded body
            // lands on the link, so the URL opens and the block stays open.
            UICamera.lastHit = new RaycastHit { point = block.bodyExpanded.transform.TransformPoint(new Vector3(-46f, 26f, 0f)) };
            Click(block.expandButton);
            Assert.Equal("https://example.org/season", Engine.OpenedUrl);
            Assert.True(block.bodyExpanded.gameObject.activeSelf);

            // A hit at (-46, 42) opens no link, so the same button collapses the block back to
            // closedHeight.
            UICamera.lastHit = new RaycastHit { point = block.bodyExpanded.transform.TransformPoint(new Vector3(-46f, 42f, 0f)) };
            Click(block.expandButton);
            Assert.False(block.bodyExpanded.gameObject.activeSelf);
            Assert.Equal(block.closedHeight, block.wrapper.height);
        }
    }

    private static NTVClanChatBlock[] ChatBlocks(NTVClansWrapper chat)
    {
        return chat.chatContent.GetComponentsInChildren<NTVClanChatBlock>();
    }

    private static void Send(NTVClansWrapper chat, string text)
    {
        // Fills the input and then clicks send, as a player would.
        chat.input.value = text;
        Click(chat.send);
    }

    [Fact]
    public void ClanChatShowsTheClansMessagesAndSendsWithinItsLimits()
    {
        using (var game = new StartedGame())
        {
            // Creates a clan and waits for membership to arrive before opening the chat.
            UserStorage.Get.CurrentClan.createClan.Do(new ClanCreateCommandData("Iron Wolves", 1, ClanCreateCommandData.JoinModes.None, "IRW", 1, 0));
            StartedGame.RunUntil(() => UserStorage.Get.CurrentClan.isClanMember);
            new SendChatMessageLuasrvCommand("first", ChatPreset.Clan.MainChannel).PrepareAndSend();
            ChatTests.Flush();
            var window = ShowMessages();
            // Switches the menu to its second entry, which holds the clan chat.
            window.navigationMenu.SelectElement(1, -1, true);
            var chat = window.GetComponentInChildren<NTVClansWrapper>();
            Assert.Equal(new[] { "first" }, ChatBlocks(chat).Select(b => b.typingStuff.text));
            // The user's own message is shown under the nick You.
            Assert.Equal("You", ChatBlocks(chat)[0].nick.text);

            // The clock runs past 2 s before sending, because sends made too close together are
            // refused, as the last step shows.
            StartedGame.RunUntil(() => Time.time > 2f);
            Send(chat, "");
            // An empty message is refused with a notification.
            Assert.Equal("This message cannot be sent", NeoNotificationWidget.instance.label.text);
            Send(chat, "hello clan");
            StartedGame.RunUntil(() => ChatBlocks(chat).Length == 2);
            // The new message goes on top, and the server's last chat message went to the clan's
            // main channel.
            Assert.Equal(new[] { "hello clan", "first" }, ChatBlocks(chat).Select(b => b.typingStuff.text));
            Assert.Equal(ChatPreset.Clan.MainChannel, game.State.Chat.Last().ExtractInt("channel"));

            Send(chat, "again");
            Assert.Equal("You are sending messages too often", NeoNotificationWidget.instance.label.text);
            // A refused send keeps the typed text in the input.
            Assert.Equal("again", chat.input.value);
        }
    }

    private static string[] PopupButtons(NTVClanChatBlock block)
    {
        Click(block.actionButton);
        var popup = StoreTests.Shown(NTVFriendsPopupWindow.windowType);
        // Only the buttons directly under _buttonsGrid count as the popup's actions.
        string[] titles = popup.GetComponentsInChildren<FastAndFuriousButton>().Where(b => b.transform.parent.name == "_buttonsGrid").Select(b => b.Title).ToArray();
        popup.TryHide();
        // The popup is hidden and a frame is stepped, so the next click opens a fresh popup.
        Engine.Step();
        return titles;
    }

    [Fact]
    public void ALeaderMayRemoveAMemberFromTheClanChatUntilHandingTheClanOver()
    {
        using (var game = new StartedGame())
        {
            ClanViewController clan = PartyWindowTests.ClanWithMember(game);
            game.Game.SendChatMessage(game.State.Users.Find(u => u.Id == 11), ChatPreset.Clan.MainChannel, "owls only");
            game.Game.SendChatMessage(game.State.Users.Find(u => u.Id == 12), ChatPreset.Clan.MainChannel, "hello leader");
            StartedGame.RunUntil(() => GlobalChatController.Get.FetchHistory(ChatPreset.Clan).Any(m => m.text == "hello leader"));
            // Only player 12's line reaches the clan history; user 11's message does not.
            Assert.Single(GlobalChatController.Get.FetchHistory(ChatPreset.Clan));

            var window = ShowMessages();
            window.navigationMenu.SelectElement(1, -1, true);
            var falcon = ChatBlocks(window.GetComponentInChildren<NTVClansWrapper>()).Single();
            Assert.Contains("Remove from clan", PopupButtons(falcon));

            clan.assignLeader.Do(clan.GetMemberByUserId(12).id);
            StartedGame.RunUntil(() => !clan.isClanLeader);
            Assert.Equal(12, clan.clanData.leaderId);
            // Once leadership passes to player 12, the user can no longer remove the member.
            Assert.DoesNotContain("Remove from clan", PopupButtons(falcon));

            var errors = new List<string>();
            // Collects errors and exceptions logged while the window is rebuilt for a clan the
            // user no longer leads.
            Application.logMessageReceived += (message, stack, type) => { if (type == LogType.Error || type == LogType.Exception) errors.Add(message); };
            window.Hide();
            window = ShowMessages();
            window.navigationMenu.SelectElement(1, -1, true);
            game.Game.SendChatMessage(game.State.Users.Find(u => u.Id == 12), ChatPreset.Clan.MainChannel, "still here");
            StartedGame.RunUntil(() => GlobalChatController.Get.FetchHistory(ChatPreset.Clan).Any(m => m.text == "still here"));
            // After reopening, the newest message is on top and no error was logged along the way.
            Assert.Equal("still here", ChatBlocks(window.GetComponentInChildren<NTVClansWrapper>())[0].typingStuff.text);
            Assert.Empty(errors);
        }
    }

    [Fact]
    public void ClanChatWithoutAClanOffersToFindOne()
    {
        using (new StartedGame())
        {
            var window = ShowMessages();
            window.navigationMenu.SelectElement(1, -1, true);
            var chat = window.GetComponentInChildren<NTVClansWrapper>();
            Assert.True(chat.findClanButton.gameObject.activeSelf);
            // Without a clan, the find button shows and the input is off.
            Assert.False(chat.input.enabled);

            Click(chat.findClanButton);
            // One frame passes before the messages window is gone and the clans window is open.
            Engine.Step();
            Assert.False(WindowManager.Get.HasWindow(NTVMessagesWindow.windowType));
            Assert.True(WindowManager.Get.WindowOfTypeIsOpen(ClansWindow.windowType));
        }
    }
}
