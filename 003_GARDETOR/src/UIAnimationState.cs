/// <summary>
/// A UI animation state and the alpha it fades from and to; OnAlert keeps the alpha.
/// </summary>
public class UIAnimationState
{
    public enum UIAnimationStates
    {
        OnWindowShow,
        OnElementShow,
        OnElementHide,
        OnAlert,
        visible,
        hidden
    }

    private UIAnimationState(float from, float to)
    {
        From = from;
        To = to;
    }

    public float From { get; private set; }

    public float To { get; private set; }

    public static UIAnimationState Of(UIAnimationStates state)
    {
        switch (state)
        {
            case UIAnimationStates.OnElementHide:
            case UIAnimationStates.hidden:
                return new UIAnimationState(1f, 0f);
            case UIAnimationStates.OnAlert:
                return new UIAnimationState(1f, 1f);
            default:
                return new UIAnimationState(0f, 1f);
        }
    }
}
