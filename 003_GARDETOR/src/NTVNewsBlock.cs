/*
 * Shows one news item in a collapsed or an expanded style. Collapsed shows a trimmed body.
 * Expanded shows the full body, the picture when PictureAsset is set, and accept/decline buttons
 * when both actions exist. The expand button toggles the style, realigns the inner layout, resizes
 * the wrapper and raises onVisualStyleChanged so the list can relayout. While expanded, a click on
 * a link in the body opens it instead of collapsing.
 */
using System;
using evbenia;
using UnityEngine;

public class NTVNewsBlock : MonoBehaviour
{
    /// <summary>
    /// NGUI colour markup; the labels are set to white below so the embedded black is shown as is.
    /// </summary>
    public const string BlackColorStringFormat = "[000000]{0}[-]";
    /// <summary>
    /// An int holding the newline character code, compared against the string's characters.
    /// </summary>
    private const int _newLineChar = '\n';
    public int closedHeight;
    public int shiftHeight;

    public UIWidget wrapper;
    public NTVVerticalLayout layout;
    public UIWidget buttonsWrapper;
    public UIButton expandButton;

    public UILabel header;
    public UILabel bodyTrimmed;
    public UILabel bodyExpanded;
    public UILabel time;
    public UIBadgeWidget newBadge;
    public UITexture picture;
    public UIButton yes;
    public UIButton no;

    public event Action<NTVNewsBlock> onVisualStyleChanged = delegate { };
    public MailMessageVO AssociatedData { get; private set; }

    private bool _isExpanded;
    private int _trimmedBodyLength = 48;
    private bool _hasPicture;
    private UnityEngine.Vector2 _newsPictureSize;
    private bool _hasButtons;
    private bool _onceInited;

    public void Init(MailMessageVO data)
    {
        // The picture is requested as a square whose side equals the expanded label's width.
        _newsPictureSize = new UnityEngine.Vector2(bodyExpanded.width, bodyExpanded.width);
        AssociatedData = data;

        header.text = data.Title;

        bodyTrimmed.color = UnityEngine.Color.white;
        bodyExpanded.color = UnityEngine.Color.white;
        bodyTrimmed.text = string.Format(BlackColorStringFormat, TrimBody(data.Text, _trimmedBodyLength));
        bodyExpanded.text = string.Format(BlackColorStringFormat, data.Text);
        InitOnce();
        time.text = NotificationMessagesUtils.GetTimeText(data.PublishTime);
        newBadge.gameObject.SetActive(MailController.Get.IsMailUnread(data));

        _hasPicture = !string.IsNullOrEmpty(data.PictureAsset);
        // Buttons are shown only when both the accept and decline actions exist.
        _hasButtons = data.OnAcceptAction != null && data.OnDeclineAction != null;

        if (_hasPicture)
        {
            ImageLoader.SetImage(picture, data.PictureAsset, cached: true, asyncSuppress: true, customSize :_newsPictureSize, keepAspect: true);
        }

        if (_hasButtons)
        {
            EventDelegate.Set(yes.onClick, () => data.OnAcceptAction.Invoke(data));
            EventDelegate.Set(no.onClick, () => data.OnDeclineAction.Invoke(data));
        }

        EventDelegate.Set(expandButton.onClick, ExpandButtonHandler);
        // Every Init leaves the block collapsed, whatever state a pooled instance had before.
        ChangeStyle(false);
    }

    private void InitOnce()
    {
        if (_onceInited)
        {
            return;
        }
        _onceInited = true;
        // Runs once per instance, so reused pooled blocks keep their badge text.
        newBadge.Text = Lang.Text("window.mail.new.label");
    }

    public void Expand()
    {
        if (_isExpanded)
        {
            return;
        }
        ChangeStyle(true);
    }

    public void Collapse()
    {
        if (!_isExpanded)
        {
            return;
        }
        ChangeStyle(false);
    }

    private void ExpandButtonHandler()
    {
        // A link hit consumes the click, and the block stays expanded.
        if (_isExpanded && HandleExpandedBodyUrlClick())
        {
            return;
        }

        ChangeStyle(!_isExpanded);
        layout.Align();

        if (_isExpanded)
        {
            // Expanded height is the realigned content plus shiftHeight; collapsed height is the
            // fixed closedHeight.
            wrapper.height = layout.Height + shiftHeight;
        }
        else
        {
            wrapper.height = closedHeight;
        }

        onVisualStyleChanged(this);
    }

    private bool HandleExpandedBodyUrlClick()
    {
        // Unity's object test is false for an unassigned or destroyed label.
        if (bodyExpanded)
        {
            // The link is looked up at the point of the last UI raycast hit.
            var url = bodyExpanded.GetUrlAtPosition(UICamera.lastHit.point);
            if (!string.IsNullOrEmpty(url))
            {
                UnityEngine.Application.OpenURL(url);
                return true;
            }
        }
        return false;
    }

    private void ChangeStyle(bool isExpanded)
    {
        bodyTrimmed.gameObject.SetActive(!isExpanded);
        bodyExpanded.gameObject.SetActive(isExpanded);
        picture.gameObject.SetActive(isExpanded && _hasPicture);
        buttonsWrapper.gameObject.SetActive(isExpanded && _hasButtons);

        _isExpanded = isExpanded;
    }

    private string TrimBody(string source, int maxLength)
    {
        string trimmedBody = source;

        // A newline before the last character cuts the text there, even past maxLength. For
        // example, "Hi\nthere" becomes "Hi...".
        for (int i = 0, length = source.Length; i < length; i++)
        {
            if (source[i] == _newLineChar && i < length - 1)
            {
                return trimmedBody.Substring(0, i) + "...";
            }
        }

        // Otherwise the length limit applies. For example, 60 characters with a limit of 48 give
        // 45 characters plus "...".
        if (source.Length > maxLength)
        {
            trimmedBody = trimmedBody.Substring(0, maxLength - 3) + "...";
        }

        return trimmedBody;
    }
}
