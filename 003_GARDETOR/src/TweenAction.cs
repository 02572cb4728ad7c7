using System;
using UnityEngine;

/// <summary>
/// A tween that hands its factor to an action each frame, with whether it has finished.
/// </summary>
public class TweenAction : UITweener
{
    private Action<float, bool> _action;

    public static TweenAction Begin(GameObject go, float duration, Action<float, bool> action)
    {
        var tween = Begin<TweenAction>(go, duration);
        tween._action = action;
        return tween;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        _action(factor, isFinished);
    }
}
