/*
 * Tracks a two-finger pinch from Input touches. On the frame two touches appear it records their
 * distance and raises Started. Later frames raise Updated with the current distance divided by the
 * starting distance, scaled by the sensitivity. Any other touch count ends the pinch and raises
 * Finished.
 */
using System;
using UnityEngine;

public class PinchGestureRecognizer
{
    private const float MinRecognizableDiff = 0.005f;

    private const float MinValue = 0.00001f;




    private readonly float _pinchSensivity;

    private float _initialDistance;

    private float _lastDistanceChangeRatio;

    private bool _pinchInProgress;


    public event Action Started;

    public event Action<float> Updated;

    public event Action Finished;


    public PinchGestureRecognizer(float pinchSensivity)
    {
        _pinchSensivity = pinchSensivity;

        _pinchInProgress = false;
    }

    public void Recognize()
    {
        if (Input.touchCount == 2)
        {
            var firstTouch = Input.GetTouch(0);
            var secondTouch = Input.GetTouch(1);

            if (_pinchInProgress == false)
            {
                _initialDistance = (firstTouch.position - secondTouch.position).magnitude;
                _lastDistanceChangeRatio = 1.0f;
                _pinchInProgress = true;

                if (Started != null) Started();
            }
            else
            {
                float distance = (firstTouch.position - secondTouch.position).magnitude;
                // The ratio is always taken against the starting distance, not the last frame.
                // With sensitivity 1.5, a ratio of 0.3 gives 1 − 1.05 = −0.05, which the clamp
                // raises to MinValue, so listeners never get zero or a negative value.
                float distanceChange = distance / _initialDistance;

                float distanceChangeMod = (distanceChange - 1.0f) * _pinchSensivity;
                distanceChange = Mathf.Max(1.0f + distanceChangeMod, MinValue);


                if (Math.Abs(distanceChange - _lastDistanceChangeRatio) > MinRecognizableDiff)
                {
                    _lastDistanceChangeRatio = distanceChange;

                    if (Updated != null) Updated(distanceChange);
                }
            }
        }
        else
        {
            if (_pinchInProgress == true && Finished != null) Finished();

            _pinchInProgress = false;
        }
    }
}
