/*
 * Drives the lobby and battle chat widgets through engine steps and simulated key presses. Each
 * test checks both the lines a widget shows and the messages the server stored. Helpers build a
 * widget from its prefab, type and submit a line, and render the user's own nick as a link. They
 * also split the label into lines and wait for a ping reply, so every earlier send has been
 * answered. Battle tests set FightController's mode to TeamMode, and the last two tests build
 * their widgets without starting a game.
 */
using System;
using System.Linq;
using System.Threading;
using PrideRen.EventModel;
using StandInServers;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby and battle chats on the chat widget as its prefab holds it, against the stand-in game
/// server.
/// </summary>
public class ChatTests
{
    /// <summary>
    /// The one message in the lobby history at start, rendered with the sender as a nick link;
    /// GameState.Chat holds it first, which is why later checks skip one.
    /// </summary>
    private const string ScoutLine = "[url=nick:Scout]Scout[/url]: Anyone for a fight?";

    private class TeamMode : IFightMode
    {
        public int GetTeamChannelForChat()
        {
            // A fixed team channel; the battle test expects team sends to be stored on 7.
            return 7;
        }
    }

    public ChatTests()
    {
        Engine.Reset();
        // Battle tests set this mode on the shared FightController, so it is cleared before every
        // test.
        FightController.Get.modeBehaviour = null;
    }

    [Fact]
    public void LobbyChatShowsTheHistoryAndWhatItSendsComesBackOnTheMainChannel()
    {
        using (var game = new StartedGame())
        {
            var chat = NewChat("GlobalChat");
            Assert.Equal(new[] { ScoutLine }, Lines(chat));

            Submit(chat, "hello");
            // The sent line shows only once the server echoes it back, so the test steps until a
            // second line appears.
            StartedGame.RunUntil(() => Lines(chat).Length == 2);

            Assert.Equal(Mine("hello"), Lines(chat)[1]);
            // Lobby sends are stored on channel 2, the main channel.
            Assert.Equal(2, game.State.Chat.Last().ExtractInt("channel"));
            Assert.Equal(string.Empty, chat.input.value);
        }
    }

    [Fact]
    public void LobbyChatHoldsBackTheSenderPastTheSlowmodeLimit()
    {
        using (new StartedGame())
        {
            var chat = NewChat("GlobalChat");
            // Two quick sends both pass. After Flush the server has handled both, so the third is
            // held back: "Slow down" is shown in the chat and the text stays in the input.
            Submit(chat, "one");
            Submit(chat, "two");
            Flush();
            Submit(chat, "three");

            Assert.Equal(new[] { ScoutLine, Mine("one"), Mine("two"), "Slow down" }, Lines(chat));
            Assert.Equal("three", chat.input.value);
        }
    }

    [Fact]
    public void ModeratorMutesByCommandAndAMutedUsersMessagesAreDropped()
    {
        using (var game = new StartedGame())
        {
            UserData me = UserStorage.Get.CurrentUser;
            User user = game.State.Users.Find(u => u.Id == me.id);
            lock (game.State.Sync)
            {
                user.Profile["flags"] = ServerState.Map(("chatModerator", true));
            }
            // The client's own copy of the flags is set as well, so the client also treats the
            // user as a moderator.
            me.flags["chatModerator"] = true;
            var lobby = NewChat("GlobalChat");
            double before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // The user mutes themself for 150 with the reason "spamming links". The asserts below
            // expect the mute to end 119 to 122 seconds from now, with the reason cut to its first
            // word.
            Submit(lobby, "/mute " + me.nick + " 150 spamming links");
            StartedGame.RunUntil(() => me.muted.IsBanned());

            Assert.InRange(user.MutedUntil - before, 119, 122);
            Assert.Equal("spamming", user.MuteReason);

            Submit(lobby, "hello");
            FightController.Get.modeBehaviour = new TeamMode();
            var battle = NewChat("BattleChat");
            battle.GetComponent<BattleChatMessenger>().Accept(true);
            Submit(battle, "hello");
            Flush();

            // While muted, neither send shows: the lobby keeps only the history line, and the
            // battle chat stays empty.
            Assert.Equal(new[] { ScoutLine }, Lines(lobby));
            Assert.Empty(Lines(battle));
            // Even with the send dropped, the battle input closes and game input is given back.
            Assert.False(battle.input.gameObject.activeSelf);
            Assert.Equal(InputTypes.Enabled, GameManager.Get.AllowedInput);
        }
    }

    [Fact]
    public void BattleChatSendsToTheTeamOrToAllShowsOnlyFightMessagesAndFades()
    {
        using (var game = new StartedGame())
        {
            FightController.Get.modeBehaviour = new TeamMode();
            var chat = NewChat("BattleChat");
            var battle = chat.GetComponent<BattleChatMessenger>();

            // Accept(true) opens the input for the team, takes game input away and frees the
            // cursor. Sending then gives both back.
            battle.Accept(true);
            Assert.True(chat.input.gameObject.activeSelf);
            Assert.Equal((InputTypes.Disabled, CursorLockMode.None), (GameManager.Get.AllowedInput, Cursor.lockState));
            Submit(chat, "left flank");
            StartedGame.RunUntil(() => Lines(chat).Length == 1);
            Assert.Equal((InputTypes.Enabled, CursorLockMode.Locked), (GameManager.Get.AllowedInput, Cursor.lockState));

            // The closed input loses the selection, which its ChatInput reports.
            chat.OnLineSelect(false);
            Run(0.2f);
            battle.Accept(false);
            Submit(chat, "gg");
            // A main-channel message sent straight as a command is stored but not shown, as the
            // battle chat lists only fight messages.
            new SendChatMessageLuasrvCommand("lobby talk", ChatPreset.Standard.MainChannel).PrepareAndSend();
            Flush();

            Assert.Equal(new[] { Mine("left flank"), Mine("gg") }, Lines(chat));
            // After the history entry, the stored channels are 7 for the team send, 1 for
            // Accept(false), and 2 for the main channel.
            Assert.Equal(new[] { 7, 1, 2 }, game.State.Chat.Skip(1).Select(message => message.ExtractInt("channel")));
            chat.OnLineSelect(false);
            // With the input deselected, four more seconds set the content's alpha tween to fade
            // to 0.
            Run(4.3f);
            Assert.Equal(0f, chat.chatContent.GetComponent<TweenAlpha>().to);
        }
    }

    [Fact]
    public void BattleChatInputClosesWhenAFightMessageArrivesAsItLosesTheSelection()
    {
        using (var game = new StartedGame())
        {
            FightController.Get.modeBehaviour = new TeamMode();
            var chat = NewChat("BattleChat");
            chat.GetComponent<BattleChatMessenger>().Accept(true);
            // Sent straight as a command on team channel 7, bypassing the widget.
            new SendChatMessageLuasrvCommand("push mid", 7).PrepareAndSend();
            // The message comes back while no frame runs, so the frame after the input loses the
            // selection delivers it.
            Assert.True(SpinWait.SpinUntil(() => { lock (game.State.Sync) { return game.State.Chat.Last().ExtractString("text") == "push mid"; } }, 5000));
            Thread.Sleep(200);

            chat.OnLineSelect(false);
            Run(0.2f);

            // The message shows, and the input closes, in the frames after the selection is lost.
            Assert.Equal(new[] { Mine("push mid") }, Lines(chat));
            Assert.False(chat.input.gameObject.activeSelf);
            Assert.Equal(InputTypes.Enabled, GameManager.Get.AllowedInput);
        }
    }

    [Fact]
    public void EmptyMessagesAreNotSent()
    {
        using (var game = new StartedGame())
        {
            var lobby = NewChat("GlobalChat");
            // Markup with no text counts as empty: it is not sent and stays in the input. The
            // battle line of only spaces is not sent either, and the input closes.
            Submit(lobby, "[b][/b]");
            FightController.Get.modeBehaviour = new TeamMode();
            var battle = NewChat("BattleChat");
            battle.GetComponent<BattleChatMessenger>().Accept(false);
            Submit(battle, "   ");
            Flush();

            // Only the history entry is stored, so neither line was sent.
            Assert.Single(game.State.Chat);
            Assert.Equal("[b][/b]", lobby.input.value);
            Assert.False(battle.input.gameObject.activeSelf);
        }
    }

    [Fact]
    public void NickLinkUnderThePointerIsUnderlinedAndOpensTheNicksContext()
    {
        var content = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ChatContentController")).GetComponent<ChatContentController>();
        content.textList.Add(new ChatMessageVO(ServerState.Map(("nick", "Scout"), ("text", "hi"))).FullChatMessage);
        CursorState cursor = CursorState.Normal;
        Action<CursorState> onCursor = state => cursor = state;
        GlobalEvents.GetEvent<CursorChangedEvent>().Subscribe(onCursor, true);
        UICamera.hoveredObject = content.gameObject;

        // At x -46 the pointer is over the nick link. One step underlines it and reports the Over
        // cursor, and a click opens the context for Scout. At x -6 the pointer is off the link,
        // and both go back.
        UICamera.lastWorldPosition = new Vector3(-46f, 42f, 0f);
        Engine.Step(0.02f);
        Assert.Equal("[u][url=nick:Scout]Scout[/url][/u]: hi", content.lbl.text);
        Assert.Equal(CursorState.Over, cursor);
        content.OnClick();
        Assert.Equal("Scout", ContextWidget.Current.Nick);

        UICamera.lastWorldPosition = new Vector3(-6f, 42f, 0f);
        Engine.Step(0.02f);
        // Unsubscribed before the last asserts, so the handler does not outlive the test when
        // those fail.
        GlobalEvents.GetEvent<CursorChangedEvent>().Unsubscribe(onCursor);
        Assert.Equal("[url=nick:Scout]Scout[/url]: hi", content.lbl.text);
        Assert.Equal(CursorState.Normal, cursor);
    }

    [Fact]
    public void ChatTabShowsItsState()
    {
        var tab = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ChatTabItem")).GetComponent<ChatTabItem>();

        // Locked disables the button and shows the lock, and Unread shows the unread mark. The
        // title's alpha is 1 only in Active, with the stateful widget at 0 and the title colour
        // f66700, and 0.5 in the other states.
        tab.SetState(ChatTabItem.States.Locked);
        Assert.Equal((false, 1f, 0f, 0.5f), (tab.Button.isEnabled, tab.Locked.alpha, tab.Unread.alpha, tab.Title.alpha));
        tab.SetState(ChatTabItem.States.Unread);
        Assert.Equal((true, 0f, 1f, 0.5f), (tab.Button.isEnabled, tab.Locked.alpha, tab.Unread.alpha, tab.Title.alpha));
        tab.SetState(ChatTabItem.States.Active);
        Assert.Equal((0f, 1f, 0), (tab.Unread.alpha, tab.Title.alpha, tab.Stateful.State));
        Assert.Equal(NGUIText.ParseColor("f66700"), tab.Title.color);
        tab.SetState(ChatTabItem.States.Inactive);
        Assert.Equal((0.5f, 1), (tab.Title.alpha, tab.Stateful.State));
    }

    /// <summary>
    /// The chat widget from its prefab (GlobalChat in the lobby, BattleChat in a battle), started.
    /// </summary>
    private static ChatWindowController NewChat(string prefab)
    {
        // Init and one 0.02 s step start the widget, so the history is already shown when a test
        // first reads it.
        var chat = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Chat/" + prefab)).GetComponent<ChatWindowController>();
        chat.Init();
        Engine.Step(0.02f);
        return chat;
    }

    /// <summary>
    /// Types the text and presses Enter on the keypad.
    /// </summary>
    private static void Submit(ChatWindowController chat, string text)
    {
        chat.input.value = text;
        Engine.PressKey(KeyCode.KeypadEnter);
        Engine.Step(0.02f);
    }

    private static string Mine(string text)
    {
        // Builds a line as the widget renders the current user's own message: the nick as a nick:
        // link, a colon, then the text.
        string nick = UserStorage.Get.CurrentUser.nick;
        return "[url=nick:" + nick + "]" + nick + "[/url]: " + text;
    }

    private static string[] Lines(ChatWindowController chat)
    {
        string text = chat.textList.textLabel.text;
        // An empty label gives no lines, where Split would give one empty string.
        return text.Length == 0 ? new string[0] : text.Split('\n');
    }

    /// <summary>
    /// Waits for the answer to a ping, so that the server has answered all sent before it.
    /// </summary>
    internal static void Flush()
    {
        bool answered = false;
        // The reply callback only sets the flag; RunUntil steps the engine until it fires.
        new PrideRen.NetModule.StreamLuasrv.PingStreamCommand().PrepareAndSend(answer => answered = true);
        StartedGame.RunUntil(() => answered);
    }

    private static void Run(float seconds)
    {
        // Steps the engine in 0.05 s frames until the given time has passed, with the total kept
        // as a float.
        for (float t = 0; t < seconds; t += 0.05f)
        {
            Engine.Step(0.05f);
        }
    }
}
