/*
 * Renders one clan chat message row. Init looks up the sender among the current clan's members,
 * loads the avatar and flag images, sets and colours the nick, and formats the send time. It then
 * anchors the wrapper's bottom to the text label so the row grows with the message. The action
 * button raises AvatarClicked with this block, and OnDestroy releases both loaded images.
 */
using System;
using GARDETOR.GOB.Utilities;
using evbenia;
using UnityEngine;

public class NTVClanChatBlock : MonoBehaviour
{
    public UIWidget wrapper;
    public UITexture avatar;
    public UITexture flagPicture;
    public UILabel nick;
    public UILabel typingStuff;
    public UILabel time;
    public UIWidget bangStuff;
    public UIButton actionButton;

    public event Action<NTVClanChatBlock> AvatarClicked = delegate { };

    private UnityEngine.Color _selfColor = Color.red;
    private UnityEngine.Color _memberColor = Color.black;
    public ChatMessageVO AssociatedData { get; private set; }

    public void Init(ChatMessageVO data)
    {
        AssociatedData = data;

        // The result is used without a null check; NTVClansWrapper.AddMessageInstance returns
        // before Init when no member is found.
        var member = UserStorage.Get.CurrentClan.GetMemberByUserId(data.userId);
        var player = member.chatData;

        var avatarUrl = SkinController.GetPlayerAvatar(player);
        ImageLoader.SetImage(avatar, avatarUrl);

        nick.text = player.IsSelf ? Lang.Text("window.chat.yourself.label") : data.nick;
        nick.color = player.IsSelf ? _selfColor : _memberColor;
        nick.alpha = 0.6f;

        typingStuff.text = data.text;
        CountriesHelper.LoadFlagInTexture(flagPicture, member.chatData.selectedCountry, CountriesHelper.NoCountryBehaviour.ShowNothing);
        // The time is read as seconds, and only the hour and minute parts are shown. For example,
        // 3725 seconds gives 01:02, and whole days are dropped, so the hours stay in 0-23.
        var ts = TimeSpan.FromSeconds(data.time);
        time.text = string.Format("{0:00}:{1:00}", ts.Hours, ts.Minutes);

        // The label must process its new text before it becomes the anchor, so the wrapper takes
        // the updated size.
        typingStuff.ProcessText();
        wrapper.bottomAnchor.rect = typingStuff;
        wrapper.UpdateAnchors();

        // EventDelegate.Set replaces the existing handlers, so re-running Init on a pooled block
        // leaves one handler.
        EventDelegate.Set(actionButton.onClick, () => AvatarClicked(this));
    }

    private void OnDestroy()
    {
        ImageLoader.Cleanup(avatar);
        ImageLoader.Cleanup(flagPicture);
    }

    private string TrimBody(string source, int maxLength)
    {
        string trimmedBody = source;
        if (source.Length > maxLength)
        {
            trimmedBody = trimmedBody.Substring(0, maxLength - 3) + "...";
        }
        return trimmedBody;
    }
}
