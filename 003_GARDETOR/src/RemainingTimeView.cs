using System;
using UnityEngine;

/// <summary>
/// Shows a countdown to ExpireTime, refreshed once every UpdateInterval seconds and stopped once
/// the time has passed.
/// </summary>
public class RemainingTimeView : MonoBehaviour
{
    private ITextHolder _textOutput;
    private double _expireTime;
    private float _nextUpdateTime;
    /// <summary>
    /// Seconds left until ExpireTime, cached between refreshes; zero or negative once expired.
    /// </summary>
    private double _remainingTimeInSeconds;

    private float _updateInterval = 1;

    public ITextHolder TextOutput
    {
        get { return _textOutput; }
        set
        {
            if (_textOutput != value)
            {
                _textOutput = value;
                UpdateTextOutput();
            }
        }
    }

    public double ExpireTime
    {
        get { return _expireTime; }
        set
        {
            if (Math.Abs(_expireTime - value) > double.Epsilon)
            {
                _expireTime = value;
                UpdateRemainingTime();
                UpdateTextOutput();
            }
        }
    }

    public float UpdateInterval
    {
        get { return _updateInterval; }
        set
        {
            if (Math.Abs(_updateInterval - value) > float.Epsilon)
            {
                _updateInterval = value;
                UpdateRemainingTime();
                UpdateTextOutput();
            }
        }
    }

    protected void Awake()
    {
        // Assigns the field directly, bypassing the setter, so no text is written until the first
        // refresh.
        _textOutput = GetComponent<ITextHolder>();
    }

    protected void Update()
    {
        float current = Time.time;
        if (current > _nextUpdateTime)
        {
            // Throttles refreshes: with an interval of 1 and Time.time 3.2, the next refresh waits
            // until after 4.2.
            _nextUpdateTime = current + _updateInterval;
            UpdateRemainingTime();
            UpdateTextOutput();
        }
    }

    /// <summary>
    ///  Calculates remaining time and disable updating when a time is expire 
    /// </summary>
    private void UpdateRemainingTime()
    {
        _remainingTimeInSeconds = ExpireTime - Utils.TimestampServer();
        // Disabling stops Unity from calling Update, so the countdown freezes once expired;
        // setting a later ExpireTime re-enables it.
        enabled = _remainingTimeInSeconds > 0;
    }

    /// <summary>
    /// Changes a label if needed
    /// </summary>
    private void UpdateTextOutput()
    {
        if (_textOutput != null)
        {
            // The int cast drops fractions, so 59.9 seconds left displays as 59 seconds.
            _textOutput.text = Utils.TimeToStringDefault(TimeSpan.FromSeconds((int) _remainingTimeInSeconds));
        }
    }
}
