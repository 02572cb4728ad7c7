using System.Collections.Generic;
using PrideRen.EventModel;
using PrideRen.NetModule.StreamLuasrv;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// The chat as the game server sends it: the history and the user's mute state in the user's data,
/// then each live message (published as a ChatMessageEvent) and mute as a push. Keeps the latest
/// chatSettings.universalKeepMessages messages.
/// </summary>
public class GlobalChatController
{
    private static readonly GlobalChatController _instance = new GlobalChatController();

    private readonly List<ChatMessageVO> _history = new List<ChatMessageVO>();
    private SubscriptionToken _userData;
    private SubscriptionToken _pushes;

    public static GlobalChatController Get
    {
        get { return _instance; }
    }

    public void Init()
    {
        Stop();
        _history.Clear();
        _userData = GlobalEvents.GetEvent<UserDataTreeLoadedEvent>().Subscribe(OnUserData, true);
        _pushes = GlobalEvents.GetEvent<StreamLuasrvMessage>().Subscribe(OnPushed, true);
    }

    public void Stop()
    {
        _userData?.Dispose();
        _pushes?.Dispose();
    }

    /// <summary>
    /// The kept messages that the preset shows, oldest first, in a new list.
    /// </summary>
    public List<ChatMessageVO> FetchHistory(ChatPreset preset)
    {
        return _history.FindAll(preset.CheckShow);
    }

    private void OnUserData(TreeNode userTree)
    {
        _history.Clear();
        foreach (TreeNode item in userTree.ExtractNodeSafe("chatHistory").ListValue ?? new List<TreeNode>())
        {
            Keep(new ChatMessageVO(item));
        }
        SetMuted(userTree.ExtractNodeSafe("muted"));
    }

    private void OnPushed(TreeNode message)
    {
        string cmd = message.ExtractString("cmd");
        if (cmd == "chatMessage")
        {
            var chatMessage = new ChatMessageVO(message);
            Keep(chatMessage);
            GlobalEvents.GetEvent<ChatMessageEvent>().Publish(new ChatMessageEventArgs(chatMessage));
        }
        else if (cmd == "muted")
        {
            SetMuted(message);
        }
    }

    private static void SetMuted(TreeNode state)
    {
        UserStorage.Get.CurrentUser.muted.expireTime = state.ExtractDouble("expireTime");
        UserStorage.Get.CurrentUser.muted.reason = state.ExtractString("reason");
    }

    private void Keep(ChatMessageVO message)
    {
        _history.Add(message);
        int limit = ContentMap.Instance.chatSettings.Value.universalKeepMessages;
        if (limit > 0 && _history.Count > limit)
        {
            _history.RemoveRange(0, _history.Count - limit);
        }
    }
}
