// Stand-in for NGUI's NGUITools: sounds (there is no audio device, so nothing is heard), children
// and activation.
using UnityEngine;

public static class NGUITools
{
    public static void PlaySound(AudioClip clip)
    {
        PlaySound(clip, 1f);
    }

    public static void PlaySound(AudioClip clip, float volume)
    {
    }

    /// <summary>Detaches and destroys every child.</summary>
    public static void DestroyChildren(Transform t)
    {
        while (t.childCount != 0)
        {
            var child = t.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }
}
