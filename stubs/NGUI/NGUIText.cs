// Stand-in for NGUI's NGUIText: colour parsing, [..] markup and text measurement. With no fonts, a
// character is half the font size wide and a line one font size high.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUIText
{
    private static readonly Regex Symbol = new Regex(@"\[(?:-|/?[bisu]|/?sub|/?sup|/?c|url=[^\]]*|/url|[0-9a-fA-F]{6}|[0-9a-fA-F]{8})\]");

    public static int fontSize = 16;
    public static float rectWidth = 1000000f;
    public static float rectHeight = 1000000f;

    internal static float CharWidth
    {
        get { return fontSize * 0.5f; }
    }

    internal static float LineHeight
    {
        get { return fontSize; }
    }

    /// <summary>The colour written as six hex digits (RRGGBB) at the offset.</summary>
    public static Color ParseColor(string text, int offset = 0)
    {
        int rgb = int.Parse(text.Substring(offset, 6), NumberStyles.HexNumber);
        return new Color((rgb >> 16 & 0xFF) / 255f, (rgb >> 8 & 0xFF) / 255f, (rgb & 0xFF) / 255f);
    }

    /// <summary>The colour as six hex digits (RRGGBB), as [..] markup takes it.</summary>
    public static string EncodeColor(Color c)
    {
        Color32 c32 = c;
        return c32.r.ToString("X2") + c32.g.ToString("X2") + c32.b.ToString("X2");
    }

    public static string StripSymbols(string text)
    {
        return text == null ? null : Symbol.Replace(text, string.Empty);
    }

    /// <summary>How many leading characters to drop so that the rest fits in rectWidth.</summary>
    public static int CalculateOffsetToFit(string text)
    {
        int fits = Mathf.FloorToInt(rectWidth / CharWidth);
        return Mathf.Max(0, (text ?? string.Empty).Length - fits);
    }

    /// <summary>The lines of a plain text broken at newlines and at perLine characters, each with the
    /// index of its first character.</summary>
    internal static List<KeyValuePair<int, string>> WrapLines(string text, int perLine, int maxLines)
    {
        var lines = new List<KeyValuePair<int, string>>();
        int offset = 0;
        foreach (var paragraph in text.Split('\n'))
        {
            int start = 0;
            do
            {
                int length = Mathf.Min(perLine, paragraph.Length - start);
                lines.Add(new KeyValuePair<int, string>(offset + start, paragraph.Substring(start, length)));
                start += length;
            }
            while (start < paragraph.Length);
            offset += paragraph.Length + 1;
        }
        if (maxLines > 0 && lines.Count > maxLines)
        {
            lines.RemoveRange(maxLines, lines.Count - maxLines);
        }
        return lines;
    }

    /// <summary>The url of the [url=..] tag around the index'th printed character of a marked-up text.</summary>
    internal static string UrlAt(string text, int index)
    {
        string url = null;
        int printed = 0;
        int i = 0;
        while (i < text.Length)
        {
            var match = text[i] == '[' ? Symbol.Match(text, i) : null;
            if (match != null && match.Success && match.Index == i)
            {
                string tag = match.Value;
                if (tag.StartsWith("[url="))
                {
                    url = tag.Substring(5, tag.Length - 6);
                }
                else if (tag == "[/url]")
                {
                    url = null;
                }
                i += tag.Length;
                continue;
            }
            if (printed == index)
            {
                return url;
            }
            printed++;
            i++;
        }
        return null;
    }
}
