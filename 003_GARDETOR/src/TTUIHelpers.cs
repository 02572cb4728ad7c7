using System;
using evbenia;
using UnityEngine;

/// <summary>
/// Plaques (an icon with a caption) and captioned buttons as windows lay them out.
/// </summary>
public static class TTUIHelpers
{
    [Serializable]
    public class TTPlaqueEntry
    {
        public GameObject Root;
        public UITexture Icon;
        public UILabel Label;
    }

    [Serializable]
    public class TTButtonEntry
    {
        public UIButton Button;
        public UILabel Label;
    }

    public static void SetText(TTPlaqueEntry plaque, string text)
    {
        plaque.Label.text = text;
    }

    public static void SetText(TTButtonEntry button, string text)
    {
        button.Label.text = text;
    }

    public static void SetIcon(TTPlaqueEntry plaque, string assetName)
    {
        ImageLoader.SetImage(plaque.Icon, assetName);
    }

    public static void Toggle(TTPlaqueEntry plaque, bool visible)
    {
        plaque.Root.SetActive(visible);
    }

    /// <summary>
    /// Makes the action the button's only click handler.
    /// </summary>
    public static void BindAction(TTButtonEntry button, Action action)
    {
        EventDelegate.Set(button.Button.onClick, action.Invoke);
    }
}
