/*
 * Shared view controller for chat windows. It holds the NGUI references, the hover and selection
 * flags set by child forwarder components, and the send, line-select and slowmode callbacks that a
 * messenger assigns. OnSubmit strips markup from the input, checks slowmode, passes the text to
 * the send callback and clears the input. Init sets localized labels and the character limit, then
 * clears and scrolls the list.
 */
using System;
using UnityEngine;

public class ChatWindowController : MonoBehaviour
{
    public UITextList   textList;
    public UIInput      input;
    public UIScrollBar  scrollBar;
    public ChatContent  chatContent;

    public UILabel      title;
    public UISprite     titleBack;
    public UISprite     backImage;
    public UIButton turnBatton;
    
    public bool isContentHover = false;
    public bool isScrollerHover = false;
    public bool isTurnButtonHover = false;
    public bool isLineSelected = false;

    public bool isMinimized = true;
    public bool showEnterTip = true;

    public Action<string> sendChatMessage;
    public Action<bool>   lineSelect;

    /// <summary>
    /// When set and returning false, OnSubmit shows the slowmode message instead of sending, and
    /// the input text is kept.
    /// </summary>
    public Func<bool> slowmodeCondition;

	public void Init()
	{
        if (title != null)
        {
            title.text = Lang.Text("ui.window.chat_window.title");
        }

        if (showEnterTip)
        {
            input.label.text = Lang.Text("ui.window.chat_window.input_text");
        }
        input.label.maxLineCount = 1;

        // The input length cap comes from the chat settings' maxLength.
        input.characterLimit = ContentMap.Get.chatSettings.Value.maxLength;

        textList.Clear();
		Refresh();
	}

    public void Refresh()
    {
        textList.ScrollDown();
        if( scrollBar != null )
        {
            // An inverted list grows the other way, so the scrollbar goes to 0 instead of 1 to
            // show the newest line.
            if( textList.invert )
                scrollBar.value = 0.0f;
            else
                scrollBar.value = 1.0f;
        }
    }

    void OnEnable()
    {
        // Only the content and turn-button hover flags are reset on enable; scroller hover and
        // line selection are kept.
        isContentHover = false;
        isTurnButtonHover = false;
    }

    public void OnContentHover(bool isHover)
    {
        isContentHover = isHover;
    }

    public void OnScrollerHover(bool isHover)
    {
        isScrollerHover = isHover;
    }

    public void OnTurnButtonHover(bool isHover)
    {
        isTurnButtonHover = isHover;
    }

    public void OnLineSelect(bool isSelect)
    {
        isLineSelected = isSelect;

        if (lineSelect != null)
        {
            lineSelect(isSelect);
        }
    }

    public void AddMessage(string message)
    {
        textList.Add(message);
    }

    public void Clear()
    {
        textList.Clear();
    }

    public void OnSubmit()
    {
        if (textList != null)
        {
            // Markup symbols are stripped first; text that is empty afterwards is ignored and the
            // input is not cleared.
            string command = NGUIText.StripSymbols(input.value);
            if (!string.IsNullOrEmpty(command))
            {
                if (slowmodeCondition != null && !slowmodeCondition())
                {
                    AddMessage(ContentMap.Get.chatSettings.Value.slowmodeMessage);
                    return;
                }

                if (sendChatMessage != null)
                {
                    sendChatMessage(command);
                }
                else
                {
                    Logger.AddRecord("Chat messanger not found");
                }

                input.value = string.Empty;
            }
        }
    }

    void Update()
    {
        // Only the keypad Enter key is polled here; it submits the input directly.
        if(Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            input.Submit();
        }
    }
}
