using PrideRen.EventModel;

/// <summary>
/// A chat message the game server pushed.
/// </summary>
public class ChatMessageEvent : CompositeEvent<ChatMessageEventArgs>
{
}

public class ChatMessageEventArgs
{
    public ChatMessageEventArgs(ChatMessageVO chatMessage)
    {
        ChatMessage = chatMessage;
    }

    public ChatMessageVO ChatMessage { get; private set; }
}
