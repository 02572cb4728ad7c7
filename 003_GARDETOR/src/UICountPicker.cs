using UnityEngine;

/// <summary>
/// Picks a number between a minimum and a maximum with a button down and a button up, a step at a
/// time.
/// </summary>
public class UICountPicker : MonoBehaviour
{
    public UILabel valueLabel;
    public UIButton decreaseButton;
    public UIButton increaseButton;

    private int _step;
    private int _min;
    private int _max;

    public int Value { get; private set; }

    /// <summary>
    /// Starts at the minimum.
    /// </summary>
    public void Setup(int step, int min, int max)
    {
        _step = step;
        _min = min;
        _max = max;
        EventDelegate.Set(decreaseButton.onClick, () => SetValue(Value - _step));
        EventDelegate.Set(increaseButton.onClick, () => SetValue(Value + _step));
        SetValue(min);
    }

    private void SetValue(int value)
    {
        Value = Mathf.Clamp(value, _min, _max);
        valueLabel.text = Value.ToString();
    }
}
