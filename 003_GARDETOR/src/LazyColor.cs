using UnityEngine;

/// <summary>
/// A colour given as hex text (for NGUI colour codes), parsed when first asked for.
/// </summary>
public class LazyColor
{
    private Color? _color;

    public LazyColor(string value)
    {
        Value = value;
    }

    public string Value { get; private set; }

    public Color Color
    {
        get { return (_color ?? (_color = NGUIText.ParseColor(Value))).Value; }
    }
}
