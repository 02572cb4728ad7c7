using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A picture made of layers, such as a clan emblem: one texture per layer, from the bottom.
/// </summary>
public class NTVPictureStack : MonoBehaviour
{
    [SerializeField]
    private List<UITexture> _layers = new List<UITexture>();

    /// <summary>
    /// Shows the emblems on the layers in order, tinted by their colour; layers beyond them are blank.
    /// </summary>
    public void Init(List<ClanEmblems> emblems)
    {
        for (int i = 0; i < _layers.Count; i++)
        {
            if (i < emblems.Count)
            {
                _layers[i].color = string.IsNullOrEmpty(emblems[i].colorCode) ? Color.white : NGUIText.ParseColor(emblems[i].colorCode);
                evbenia.ImageLoader.SetImage(_layers[i], emblems[i].imgAssetName);
            }
            else
            {
                evbenia.ImageLoader.Cleanup(_layers[i]);
            }
        }
    }

    public void Deinit()
    {
        foreach (UITexture layer in _layers)
        {
            evbenia.ImageLoader.Cleanup(layer);
        }
    }
}
