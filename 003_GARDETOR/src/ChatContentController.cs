/*
 * Handles the pointer over the chat text label. It hides the scrollbar when all text fits,
 * underlines the link under the cursor each frame while hovered, and on click opens the nick
 * context widget for a player link.
 */
using PrideRen.EventModel;
using UnityEngine;

public class ChatContentController : MonoBehaviour
{
    public ChatTextList textList;
    public UILabel lbl;

    void Start()
    {
        if (textList != null && textList.scrollBar != null)
        {
            EventDelegate.Add(textList.scrollBar.onChange, OnScrollBar);
        }
    }

    void OnScrollBar()
    {
        if (textList.scrollBar != null && textList.scrollBar is UIScrollBar)
        {
            UIScrollBar scrollBar = (UIScrollBar)textList.scrollBar;
            // A bar size of 1 means all content fits, so the bar is made fully transparent;
            // otherwise it is fully opaque.
            scrollBar.alpha = scrollBar.barSize == 1 ? 0 : 1;
        }
    }

    void Update()
    {
        if (UICamera.hoveredObject == gameObject)
        {
            // Runs each frame only while this object is hovered; leaving it fires OnHover(false),
            // which clears the underline.
            string url = lbl.GetUrlAtPosition(UICamera.lastWorldPosition);
            if (!string.IsNullOrEmpty(url))
                textList.UderlineUrlWithText(url);
            else
                textList.ClearAllUderlineUrl();
        }
    }

    void OnHover(bool isOver)
    {
        if (!isOver)
            textList.ClearAllUderlineUrl();
    }

    public void OnClick()
    {
        string url = lbl.GetUrlAtPosition(UICamera.lastWorldPosition);
        // A null or empty nick means the click was not on a player link, so nothing opens.
        string nick = PlayerContextMenuController.ExtractNick(url);
        if (!string.IsNullOrEmpty(nick))
        {
            ContextWidget.ExplainNick(UIHelpers.MousePosition, nick);
        }
    }
}
