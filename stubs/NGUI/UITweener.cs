// Stand-in for NGUI's tweens: a tween runs from its start (after delay) over duration seconds of
// unscaled time, then disables itself and runs onFinished. TweenAlpha fades a widget or panel.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public static UITweener current;

    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float _factor;
    private bool _started;
    private float _startTime;

    public float tweenFactor
    {
        get { return _factor; }
        set { _factor = Mathf.Clamp01(value); }
    }

    protected void Update()
    {
        if (!_started)
        {
            _started = true;
            _startTime = Time.unscaledTime + delay;
        }
        if (Time.unscaledTime < _startTime)
        {
            return;
        }
        // This stub always runs forward once on unscaled time and then stops, whereas NGUI's
        // tweens can also loop or ping-pong according to their style, and they use scaled time
        // when ignoreTimeScale is off.
        _factor = duration > 0f ? Mathf.Clamp01(_factor + Time.unscaledDeltaTime / duration) : 1f;
        Sample(_factor, _factor >= 1f);
        if (_factor >= 1f)
        {
            enabled = false;
            var previous = current;
            current = this;
            EventDelegate.Execute(onFinished);
            current = previous;
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Starts the tween of type T on the object from the beginning, with no delay and an empty onFinished.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        var comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp._started = false;
        comp._factor = 0f;
        comp.delay = 0f;
        comp.duration = duration;
        comp.onFinished.Clear();
        comp.enabled = true;
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIRect Rect
    {
        get { return GetComponent<UIRect>() ?? GetComponentInChildren<UIRect>(); }
    }

    public float value
    {
        get { return Rect != null ? Rect.alpha : 1f; }
        set
        {
            var rect = Rect;
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        return comp;
    }
}
