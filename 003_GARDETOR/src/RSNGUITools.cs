/*
 * Passes SetActive calls straight through to NGUITools.SetActive.
 */
using UnityEngine;

public static class RSNGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        NGUITools.SetActive(go, state);
    }
}
