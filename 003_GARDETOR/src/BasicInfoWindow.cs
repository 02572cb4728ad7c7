/*
 * Shows a modal message window with one or two buttons. ShowOne, ShowTwo and ShowServerError all
 * build a parameter object and pass it to Show, which creates the window by its type hash, sets
 * the fader and shows it. OnShow then fills the labels from the parameters and wires the buttons.
 * Each button goes through Answer, which runs the button's action and then hides the window if
 * asked.
 */
using System;
using evbenia.UI;
using UnityEngine;

public class BasicInfoWindowParams : BaseWindowShowParams
{
    public BasicInfoWindowParams(string title, string text, string okText, Action onOk, string cancelText, Action onCancel, bool closeOnAction)
    {
        Title = title;
        Text = text;
        OkText = okText;
        OnOk = onOk;
        CancelText = cancelText;
        OnCancel = onCancel;
        CloseOnAction = closeOnAction;
    }

    public string Title { get; private set; }
    public string Text { get; private set; }
    public string OkText { get; private set; }
    public Action OnOk { get; private set; }

    /// <summary>Null for a window with one button.</summary>
    public string CancelText { get; private set; }
    public Action OnCancel { get; private set; }
    public bool CloseOnAction { get; private set; }
}

/// <summary>
/// A message with one or two buttons. A button runs its action, then closes the window when
/// closeOnAction; Escape closes it with no action.
/// </summary>
public class BasicInfoWindow : BaseWindow
{
    /// <summary>
    /// The hash of the window's name is the type key that Create uses to make this window.
    /// </summary>
    public static int windowType = windowTypesHash.GetHash("BasicInfoWindow");

    public UILabel TitleLabel;
    public UILabel TextLabel;
    public UIButton OkButton;
    public UILabel OkLabel;
    public UIButton CancelButton;
    public UILabel CancelLabel;

    public override int type
    {
        get { return windowType; }
    }

    public static void ShowOne(string title, string text, string buttonText, Action onButton, bool closeOnAction, bool needFader, Action onHidden)
    {
        // A null cancel text gives a one-button window.
        Show(new BasicInfoWindowParams(title, text, buttonText, onButton, null, null, closeOnAction), needFader, onHidden);
    }

    public static void ShowTwo(string title, string text, string okText, Action onOk, string cancelText, Action onCancel, bool closeOnAction, bool needFader)
    {
        // Unlike ShowOne, this passes no callback for when the window is hidden.
        Show(new BasicInfoWindowParams(title, text, okText, onOk, cancelText, onCancel, closeOnAction), needFader, null);
    }

    public static void ShowServerError(string text)
    {
        // The OK button has no action and closes the window, and a fader is shown behind it.
        ShowOne(Lang.Text("ui.error.generic"), text, Lang.Text("window.infoWindow.okButton"), null, true, true, null);
    }

    private static void Show(BasicInfoWindowParams showParams, bool needFader, Action onHidden)
    {
        var window = Create(windowType);
        // The fader flag is set before Show so that it applies when the window opens.
        window.NeedFader = needFader;
        window.Show(showParams, onHidden);
    }

    private BasicInfoWindowParams Params
    {
        // The cast holds because Show always passes a BasicInfoWindowParams.
        get { return (BasicInfoWindowParams)showParams; }
    }

    protected override void OnShow()
    {
        base.OnShow();
        TitleLabel.text = Params.Title;
        TextLabel.text = Params.Text;
        OkLabel.text = Params.OkText;
        // EventDelegate.Set replaces the handlers rather than adding one, so showing the window
        // again does not stack calls.
        EventDelegate.Set(OkButton.onClick, OnOk);
        bool hasCancel = Params.CancelText != null;
        CancelButton.gameObject.SetActive(hasCancel);
        if (hasCancel)
        {
            CancelLabel.text = Params.CancelText;
            EventDelegate.Set(CancelButton.onClick, OnCancel);
        }
        // Escape hides the window without running either action.
        SubscribeToKeyCode(KeyCode.Escape, TryHide);
    }

    private void OnOk()
    {
        Answer(Params.OnOk);
    }

    private void OnCancel()
    {
        Answer(Params.OnCancel);
    }

    private void Answer(Action action)
    {
        // The close flag is read before the action runs, and the window hides after it.
        bool close = Params.CloseOnAction;
        action?.Invoke();
        if (close)
        {
            TryHide();
        }
    }
}
