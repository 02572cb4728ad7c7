// Stand-in for NGUI's UILabel: a widget holding a text with NGUI's [..] markup. There are no fonts:
// text is laid out in cells of half the font size wide and one font size high (NGUIText).
using UnityEngine;

public class UILabel : UIWidget, ITextHolder
{
    [SerializeField]
    private string mText = string.Empty;

    [SerializeField]
    private int mFontSize = 16;

    [SerializeField]
    private int mMaxLineCount;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    /// <summary>The most lines shown; 0 for no limit.</summary>
    public int maxLineCount
    {
        get { return mMaxLineCount; }
        set { mMaxLineCount = Mathf.Max(0, value); }
    }

    /// <summary>Puts this label's font and size into NGUIText for its measurements.</summary>
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFontSize;
        NGUIText.rectWidth = mWidth;
        NGUIText.rectHeight = mHeight;
    }

    /// <summary>Fits the label's size to its printed text.</summary>
    public void ProcessText()
    {
        UpdateNGUIText();
        var lines = NGUIText.WrapLines(NGUIText.StripSymbols(mText), int.MaxValue, mMaxLineCount);
        int longest = 0;
        foreach (var line in lines)
        {
            longest = Mathf.Max(longest, line.Value.Length);
        }
        width = Mathf.CeilToInt(longest * NGUIText.CharWidth);
        height = Mathf.CeilToInt(lines.Count * NGUIText.LineHeight);
    }

    /// <summary>The [url=..] link under a world position, or null.</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        UpdateNGUIText();
        var local = transform.InverseTransformPoint(worldPos);
        int column = Mathf.FloorToInt((local.x + mWidth / 2f) / NGUIText.CharWidth);
        int row = Mathf.FloorToInt((mHeight / 2f - local.y) / NGUIText.LineHeight);
        int perLine = Mathf.Max(1, Mathf.FloorToInt(mWidth / NGUIText.CharWidth));
        var lines = NGUIText.WrapLines(NGUIText.StripSymbols(mText), perLine, mMaxLineCount);
        if (column < 0 || row < 0 || row >= lines.Count || column >= lines[row].Value.Length)
        {
            return null;
        }
        return NGUIText.UrlAt(mText, lines[row].Key + column);
    }
}
