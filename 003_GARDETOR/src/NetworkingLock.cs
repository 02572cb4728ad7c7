using UnityEngine;

/// <summary>
/// Keeps one request of a kind in flight: TryStart takes the lock unless it is held; Stop gives it
/// back after the cooldown. A lock not given back frees itself after its timeout, so a lost answer
/// does not block for good. Times are in seconds.
/// </summary>
public class NetworkingLock
{
    private readonly double _timeout;
    private readonly double _cooldown;
    private double _heldUntil = double.MinValue;

    public NetworkingLock(double timeout, double cooldown = 0d)
    {
        _timeout = timeout;
        _cooldown = cooldown;
    }

    /// <param name="timeout">This request's timeout; below zero the lock's own.</param>
    public bool TryStart(double timeout = -1d)
    {
        if (Time.realtimeSinceStartup < _heldUntil)
        {
            return false;
        }
        _heldUntil = Time.realtimeSinceStartup + (timeout < 0d ? _timeout : timeout);
        return true;
    }

    public void Stop()
    {
        _heldUntil = Time.realtimeSinceStartup + _cooldown;
    }
}
