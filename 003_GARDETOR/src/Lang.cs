using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's strings by key, read once from the strings file (Resources/Lang/strings): one
/// "key = text" a line, "#" starting a comment, "\n" in a text for a new line.
/// </summary>
public static class Lang
{
    private const string StringsAsset = "Lang/strings";

    private static Dictionary<string, string> _strings;

    private static Dictionary<string, string> Strings
    {
        get { return _strings ?? (_strings = Load()); }
    }

    /// <summary>The text for the key; the key itself, with a warning, when there is none.</summary>
    public static string Text(string key)
    {
        return Text(key, true, true, null);
    }

    /// <summary>The text for the key, or the fallback (the key when null) when there is none.</summary>
    public static string Text(string key, string fallback)
    {
        return Text(key, true, fallback == null, fallback);
    }

    /// <summary>The text for the key; when there is none, the key (keyIfMissing) or the fallback,
    /// with a warning if warnIfMissing.</summary>
    public static string Text(string key, bool warnIfMissing, bool keyIfMissing, string fallback)
    {
        if (key != null && Strings.TryGetValue(key, out var text))
        {
            return text;
        }
        if (warnIfMissing)
        {
            Logs.Add("Lang: no text for key '" + key + "'", LoggerLevel.WARNING);
        }
        return keyIfMissing ? key : fallback;
    }

    /// <summary>The key's text with {0}, {1}... replaced by the arguments.</summary>
    public static string Format(string key, params object[] args)
    {
        return string.Format(CultureInfo.InvariantCulture, Text(key), args);
    }

    /// <summary>A number with its thousands grouped: 1234567 is "1 234 567".</summary>
    public static string PrettifyNumber(long number)
    {
        var format = new NumberFormatInfo { NumberGroupSeparator = " " };
        return number.ToString("#,0", format);
    }

    /// <summary>A clan tag as the game shows it, in brackets.</summary>
    public static string PrettifyClanTag(string tag)
    {
        return "[" + tag + "]";
    }

    public static string PrettifyClanName(string name)
    {
        return name ?? string.Empty;
    }

    private static Dictionary<string, string> Load()
    {
        var strings = new Dictionary<string, string>();
        var asset = Resources.Load<TextAsset>(StringsAsset);
        if (asset == null)
        {
            Logs.Add("Lang: no strings file " + StringsAsset, LoggerLevel.ERROR);
            return strings;
        }
        foreach (var raw in asset.text.Split('\n'))
        {
            string line = raw.Trim();
            int separator = line.IndexOf('=');
            if (line.Length == 0 || line[0] == '#' || separator < 0)
            {
                continue;
            }
            strings[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim().Replace("\\n", "\n");
        }
        return strings;
    }
}
