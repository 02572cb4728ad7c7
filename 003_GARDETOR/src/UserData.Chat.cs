/*
 * The user's chat mute state, and moderator status from their flags.
 */
using Data.User;

public partial class UserData
{
    public readonly UserMuteState muted = new UserMuteState();

    public bool IsModerator
    {
        get { return HaveFlag(UserFlags.ChatModerator); }
    }
}
