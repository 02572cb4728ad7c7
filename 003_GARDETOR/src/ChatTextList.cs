/*
 * Underlines chat links by rewriting paragraph markup. Each paragraph's url tags get [u] tags
 * around them or have them removed, a cursor state event is published, and the list is rebuilt.
 */
using PrideRen.EventModel;
using UnityEngine;

public class ChatTextList : UITextList
{
	public void ClearAllUderlineUrl()
	{
        foreach (var p in mParagraphs)
        {
            toggleParagraphUnderline(p, false);
        }
		
        GlobalEvents.GetEvent<CursorChangedEvent>().Publish(CursorState.Normal);
        Rebuild();
	}

    public void UderlineUrlWithText(string str)
	{
        foreach (var p in mParagraphs)
        {
            // Paragraphs already holding [u] are skipped so the tags are not doubled; paragraphs
            // without the url lose any underline.
            if (p.text.Contains(str) && !p.text.Contains("[u]"))
            {
                toggleParagraphUnderline(p, true);
            } else if (!p.text.Contains(str))
            {
                toggleParagraphUnderline(p, false);
            }
        }
        GlobalEvents.GetEvent<CursorChangedEvent>().Publish(CursorState.Over);
        Rebuild();
	}

    void toggleParagraphUnderline(Paragraph paragraph, bool enable)
    {
        if (enable)
        {
            // Wraps every url tag in the paragraph, not only the one matching the hovered url.
            paragraph.text = paragraph.text.Replace("[url=", "[u][url=");
            paragraph.text = paragraph.text.Replace("[/url]", "[/url][/u]");
        } else
        {
            // Removal only matches the exact pairs added above, so other [u] markup is left alone.
            paragraph.text = paragraph.text.Replace("[u][url=", "[url=");
            paragraph.text = paragraph.text.Replace("[/url][/u]", "[/url]");
        }
    }
}
