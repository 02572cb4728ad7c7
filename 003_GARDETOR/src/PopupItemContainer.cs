using System;
using System.Collections.Generic;
using evbenia.UI;
using GARDETOR.GOB.Codegen;
using UnityEngine;

/// <summary>
/// One button of a player's popup: its title and what a click does (nothing more than closing the
/// popup when null).
/// </summary>
public class PopupMetaItem
{
    public PopupMetaItem(string title, Action action)
    {
        Title = title;
        Action = action;
    }

    public string Title { get; private set; }

    public Action Action { get; set; }
}

/// <summary>
/// What the friends popup shows: the player, where (a screen position and scale) and its buttons.
/// </summary>
public class PopupItemContainer : BaseWindowShowParams
{
    private readonly List<PopupMetaItem> _buttons = new List<PopupMetaItem>();

    public PopupItemContainer(ChatDataVO chatData, Vector2 position, float scale = 1f)
    {
        ChatData = chatData;
        Position = position;
        Scale = scale;
        ShowVKIcon = true;
    }

    public ChatDataVO ChatData { get; private set; }

    public Vector2 Position { get; private set; }

    public float Scale { get; private set; }

    public bool ShowVKIcon { get; set; }

    public List<PopupMetaItem> Buttons
    {
        get { return _buttons; }
    }

    public void AddCustomButton(PopupMetaItem button)
    {
        _buttons.Add(button);
    }
}
