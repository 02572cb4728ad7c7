/// <summary>
/// Throttles taps: after Reset, no tap is taken until the interval has passed.
/// </summary>
public class TapTimer : SimpleTimer
{
    private readonly float _interval;

    public TapTimer(float interval)
    {
        _interval = interval;
    }

    public bool CanTap()
    {
        return !IsRunning;
    }

    public void Reset()
    {
        FireAfter(_interval);
    }
}
