/*
 * Keeps one shared list of textures and destroys them on release. ReleaseTexture destroys a
 * texture only if the list held it. ReleaseAll destroys every listed texture and then empties the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item pictures rendered into textures, kept until released.
/// </summary>
public class ImageRenderHelper
{
    private static readonly ImageRenderHelper _instance = new ImageRenderHelper();

    private readonly List<Texture> _rendered = new List<Texture>();

    public static ImageRenderHelper Get
    {
        get { return _instance; }
    }

    public void ReleaseTexture(Texture texture)
    {
        if (_rendered.Remove(texture))
        {
            Object.Destroy(texture);
        }
    }

    public void ReleaseAll()
    {
        foreach (Texture texture in _rendered)
        {
            Object.Destroy(texture);
        }
        _rendered.Clear();
    }
}
