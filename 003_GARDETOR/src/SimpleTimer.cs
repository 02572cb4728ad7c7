using System;

/// <summary>
/// Raises Fired once, the given seconds after FireAfter, as Update counts the time.
/// </summary>
public class SimpleTimer
{
    private float _left;

    public event Action Fired = () => { };

    public bool IsRunning { get; private set; }

    public void FireAfter(float seconds)
    {
        _left = seconds;
        IsRunning = true;
    }

    public void Update(float deltaTime)
    {
        if (!IsRunning)
        {
            return;
        }
        _left -= deltaTime;
        if (_left <= 0f)
        {
            IsRunning = false;
            Fired();
        }
    }
}
