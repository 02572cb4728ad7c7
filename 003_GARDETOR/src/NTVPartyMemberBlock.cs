/*
 * Fills one party member's row from a PartyMember. A click on the avatar passes the block itself
 * to the handler, which can then read PartyMemberData.
 */
using System;
using GARDETOR.GOB.Codegen;
using UnityEngine;

/// <summary>
/// A party member in the party window: picture, nick, and whether they lead and are online.
/// </summary>
public class NTVPartyMemberBlock : MonoBehaviour
{
    public UITexture icon;
    public UILabel nick;
    public UIWidget leaderMark;
    public UIWidget onlineMark;
    public UIButton avatarButton;

    public PartyMember PartyMemberData { get; private set; }

    public void Init(PartyMember member)
    {
        PartyMemberData = member;
        nick.text = member.chatData.nick;
        evbenia.ImageLoader.SetImage(icon, SkinController.GetPlayerAvatar(member.chatData));
        UserPartyData party = UserStorage.Get.CurrentParty.PartyData;
        // The leader mark shows only when party data exists and its leaderId matches the member.
        // Marks are hidden by setting alpha to 0, not by disabling them.
        leaderMark.alpha = party != null && party.leaderId == member.chatData.userId ? 1f : 0f;
        onlineMark.alpha = member.online ? 1f : 0f;
    }

    public void SetAvatarClickAction(Action<NTVPartyMemberBlock> onClick)
    {
        EventDelegate.Set(avatarButton.onClick, () => onClick(this));
    }
}
