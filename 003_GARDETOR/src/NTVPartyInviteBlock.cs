using System;
using UnityEngine;

/// <summary>
/// The party window's place to invite someone into the party.
/// </summary>
public class NTVPartyInviteBlock : MonoBehaviour
{
    public UIButton button;
    public UILabel label;
    public UIDragScrollView dragScroll;

    public event Action onClicked;

    public void Init()
    {
        label.text = Lang.Text("window.party.invite");
        EventDelegate.Set(button.onClick, () => onClicked?.Invoke());
    }
}
