using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers for NGUI widgets and tweens.
/// </summary>
public static class UIHelpers
{
    /// <summary>Where the pointer last was, in UI world space.</summary>
    public static Vector3 MousePosition
    {
        get { return UICamera.lastWorldPosition; }
    }

    /// <summary>Shows or hides a widget by activating its object.</summary>
    public static void SetVisible(this UIWidget widget, bool visible)
    {
        if (widget.gameObject.activeSelf != visible)
        {
            widget.gameObject.SetActive(visible);
        }
    }

    /// <summary>Brings a tween to its end at once and stops it; its pending onFinished calls are dropped.</summary>
    public static void FinishTween(UITweener tween)
    {
        tween.onFinished.Clear();
        tween.tweenFactor = 1f;
        tween.Sample(1f, true);
        tween.enabled = false;
    }

    /// <summary>Runs the callback once, when the tween finishes.</summary>
    public static void SetOneShot(UITweener tween, Action callback)
    {
        EventDelegate.Add(tween.onFinished, callback.Invoke, true);
    }

    /// <summary>The solid colour with the first colour's alpha.</summary>
    public static Color RecolorSolid(Color color, Color solid)
    {
        return new Color(solid.r, solid.g, solid.b, color.a);
    }

    public static void RecolorSolid(UIWidget widget, Color solid)
    {
        widget.color = RecolorSolid(widget.color, solid);
    }

    /// <summary>Makes the callback the list's only one.</summary>
    public static void Set(this List<EventDelegate> list, EventDelegate.Callback callback)
    {
        EventDelegate.Set(list, callback);
    }
}
