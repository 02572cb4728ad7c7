/*
 * Holds an item quality record. ItemQualityUtility orders qualities by sort, and QualityColorText
 * parses color with NGUIText on every read.
 */
using UnityEngine;

public class ItemQualities
{
    public int id;
    public string title;
    public int code;
    public string label;
    public string color;
    public string colorBg;
    public string colorTier;
    public string spriteName;
    public int sort;

    /// <summary>
    /// The quality's colour for texts.
    /// </summary>
    public Color QualityColorText
    {
        get { return NGUIText.ParseColor(color); }
    }
}
