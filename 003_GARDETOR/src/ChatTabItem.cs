/*
 * A chat tab whose look follows one of four states. SetState picks the stateful sprite, shows the
 * lock or unread marker, sets the title's alpha and color, and enables the tab's button in every
 * state except Locked. SetTooltip attaches a hover tooltip action to every proxy, or clears it.
 */
using UnityEngine;

public class ChatTabItem : GenericTabItem
{
    public UILabel              Title;
    public StatefulSprite       Stateful;
    public UIWidget             Locked;
    public UIWidget             Unread;

    public NGUIProxy[]          Proxies;
    
    public string TitleText
    {
        set
        {
            Title.text = value;
        }
    }
    
    public States CurrentState { get; private set; }

    public void SetTooltip(string text = null)
    {
        if (Proxies != null)
        {
            foreach (var arg in Proxies)
            {
                // Null or empty text clears the tooltip action on each proxy instead of setting
                // one.
                if (!string.IsNullOrEmpty(text))
                {
                    arg.OnTooltipAction = (isOver) => MSTooltip.Toggle(isOver, text);
                }
                else
                {
                    arg.OnTooltipAction = null;
                }
            }       
        }
    }

    public void SetState(States state)
    {
        CurrentState = state;
        bool isActive = true;
        // Starts from the current alpha, so Unread keeps the title's alpha; color starts at white
        // for every state except Active.
        float alpha = Title.alpha;
        Color textColor = Color.white;
        switch (state)
        {
            case States.Active:
                Stateful.SetupState(PrivateStates.Active);
                Locked.alpha = 0;
                Unread.alpha = 0;
                alpha = 1;
                // Active title color is parsed from the localized text under the
                // color.chat.tab.selected key.
                textColor = NGUIText.ParseColor(Lang.Text("color.chat.tab.selected", false, false, "f66700"));
                break;
            case States.Inactive:
                Stateful.SetupState(PrivateStates.Inactive);
                Locked.alpha = 0;
                Unread.alpha = 0;
                alpha = 0.5f;
                break;
            // Unread leaves the stateful sprite as it was, so the unread marker sits over the
            // current active or inactive look.
            case States.Unread:
                Locked.alpha = 0;
                Unread.alpha = 1;
                break;
            case States.Locked:
                Stateful.SetupState(PrivateStates.Inactive);
                Unread.alpha = 0;
                Locked.alpha = 1;
                // Locked is the only state that disables the button, and it uses the inactive
                // sprite.
                isActive = false;
                alpha = 0.5f;
                break;
        }
        // The button is only written when its enabled flag actually changes.
        if (Button.isEnabled != isActive)
        {
            Button.isEnabled = isActive;
        }
        Title.color = textColor;
        Title.alpha = alpha;
    }

    public enum States
    {
        Active,
        Inactive,
        Unread,
        Locked
    }

    /// <summary>
    /// Only two sprite looks exist; Locked reuses Inactive and Unread sets neither.
    /// </summary>
    private enum PrivateStates
    {
        Active,
        Inactive
    }
}
