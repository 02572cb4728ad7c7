// Stand-in for NGUI's UITextList: paragraphs of text (newest last, or first when inverted) shown in
// one label, keeping the latest paragraphHistory of them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    protected class Paragraph
    {
        public string text;
    }

    public UILabel textLabel;
    public UIProgressBar scrollBar;
    public int paragraphHistory = 100;
    public bool invert;

    protected List<Paragraph> mParagraphs = new List<Paragraph>();

    private float _scroll;

    /// <summary>How far the view is scrolled, from 0 (oldest) to 1 (newest).</summary>
    public float scrollValue
    {
        get { return _scroll; }
        set { _scroll = Mathf.Clamp01(value); }
    }

    public void Add(string text)
    {
        mParagraphs.Add(new Paragraph { text = text });
        if (mParagraphs.Count > paragraphHistory)
        {
            mParagraphs.RemoveRange(0, mParagraphs.Count - paragraphHistory);
        }
        Rebuild();
    }

    public void Clear()
    {
        mParagraphs.Clear();
        Rebuild();
    }

    /// <summary>Scrolls to the newest paragraph.</summary>
    public void ScrollDown()
    {
        scrollValue = invert ? 0f : 1f;
    }

    protected void Rebuild()
    {
        if (textLabel != null)
        {
            var texts = mParagraphs.Select(p => p.text);
            textLabel.text = string.Join("\n", invert ? texts.Reverse() : texts);
        }
    }
}
