using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays UI animation states on the widget or panel it sits on, fading its alpha over Duration
/// seconds; its children play the same states. A repeated state plays again each time it ends.
/// </summary>
public class UIAnimationController : MonoBehaviour
{
    public float Duration = 0.25f;

    private readonly List<UIAnimationController> _children = new List<UIAnimationController>();
    private readonly HashSet<UIAnimationState.UIAnimationStates> _repeated = new HashSet<UIAnimationState.UIAnimationStates>();
    private float _time = -1f;

    /// <summary>The state last played or sampled.</summary>
    public UIAnimationState.UIAnimationStates? State { get; private set; }

    public bool IsPlaying
    {
        get { return _time >= 0f; }
    }

    /// <summary>Stops playing and forgets the repeated states.</summary>
    public void Initialize()
    {
        _time = -1f;
        _repeated.Clear();
    }

    public void AddChild(UIAnimationController child)
    {
        if (child != null && child != this && !_children.Contains(child))
        {
            _children.Add(child);
        }
    }

    public void PlayState(UIAnimationState.UIAnimationStates state)
    {
        State = state;
        _time = 0f;
        Apply(0f);
        foreach (var child in _children)
        {
            child.PlayState(state);
        }
    }

    /// <summary>Shows the state's pose at a point from 0 (start) to 1 (end), without playing.</summary>
    public void SampleState(UIAnimationState.UIAnimationStates state, float time)
    {
        State = state;
        _time = -1f;
        Apply(time);
        foreach (var child in _children)
        {
            child.SampleState(state, time);
        }
    }

    public void SetStateRepeat(UIAnimationState.UIAnimationStates state, bool repeat)
    {
        if (!repeat)
        {
            _repeated.Remove(state);
        }
        else if (_repeated.Add(state) && !(IsPlaying && State == state))
        {
            PlayState(state);
        }
    }

    private void Apply(float time)
    {
        var rect = GetComponent<UIRect>();
        if (rect != null && State.HasValue)
        {
            var animation = UIAnimationState.Of(State.Value);
            rect.alpha = Mathf.Lerp(animation.From, animation.To, time);
        }
    }

    private void Update()
    {
        if (!IsPlaying)
        {
            return;
        }
        _time += Duration > 0f ? Time.deltaTime / Duration : 1f;
        if (_time < 1f)
        {
            Apply(_time);
            return;
        }
        Apply(1f);
        _time = _repeated.Contains(State.Value) ? 0f : -1f;
    }
}
