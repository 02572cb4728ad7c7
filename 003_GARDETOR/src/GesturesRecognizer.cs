/*
 * Polls a set of touch recognizers once per MainUpdate and republishes what they detect as its own
 * events. These cover pinch start, update and finish, the five-touch paw, the three-touch grab to
 * the right or left, single tap and double tap. Start hooks the recognizers and the update loop,
 * and Stop unhooks them.
 */
using System;
using PrideRen.EventModel.Abstract;
using PrideRen.EventModelUtils;
using UnityEngine;

public class GesturesRecognizer
{
    /// <summary>
    /// Screen distance in pixels that each of the three touches must travel horizontally, in the
    /// grab direction, before a grab counts.
    /// </summary>
    private const float ThreeTouchPawMinimalMovementThatCounts = 300.0f;

    /// <summary>
    /// Scales how far the pinch ratio departs from 1. Fingers spreading from 200 to 240 pixels give
    /// a raw ratio of 1.2, which is reported as 1 + 0.2 × 1.5 = 1.3.
    /// </summary>
    private const float PinchMultiplier = 1.5f;




    private readonly PinchGestureRecognizer _pinchRecognizer;

    private readonly FiveTouchesPawRecognizer _fiveTouchesPawRecognizer;

    private readonly ThreeTouchesPawGrabRecognizer _threeTouchesPawGrabRightRecognizer;

    private readonly ThreeTouchesPawGrabRecognizer _threeTouchesPawGrabLeftRecognizer;

    private readonly SingleTapRecognizer _singleTapRecognizer;

    private readonly DoubleTapRecognizer _doubleTapRecognizer;


    public event Action ThreePawRightGrab;

    public event Action ThreePawLeftGrab;

    public event Action FivePawTouch;

    public event Action<float> Pinch;

    public event Action PinchStart;

    public event Action PinchFinish;

    public event Action<Vector2> SingleTap;

    public event Action<Vector2> DoubleTap;


    public GesturesRecognizer()
    {
        _pinchRecognizer = new PinchGestureRecognizer(PinchMultiplier);

        _fiveTouchesPawRecognizer = new FiveTouchesPawRecognizer();

        _threeTouchesPawGrabRightRecognizer = new ThreeTouchesPawGrabRecognizer(ThreeTouchPawMinimalMovementThatCounts, ThreeTouchesPawGrabRecognizer.GrabDirection.Right);
        _threeTouchesPawGrabLeftRecognizer = new ThreeTouchesPawGrabRecognizer(ThreeTouchPawMinimalMovementThatCounts, ThreeTouchesPawGrabRecognizer.GrabDirection.Left);

        _singleTapRecognizer = new SingleTapRecognizer();
        _doubleTapRecognizer = new DoubleTapRecognizer();
    }

    /// <summary>
    /// Start and Stop must be called in pairs. For the pinch, three-touch and single-tap
    /// recognizers, whose events are plain C# events, a second Start would add each handler again
    /// and double every event.
    /// </summary>
    public void Start()
    {
        _pinchRecognizer.Started += OnPinchStarted;
        _pinchRecognizer.Finished += OnPinchFinished;
        _fiveTouchesPawRecognizer.Finished += OnFiveTouchesPaw;
        _threeTouchesPawGrabRightRecognizer.Finished += OnThreeTouchesPawRightGrab;
        _threeTouchesPawGrabLeftRecognizer.Finished += OnThreeTouchesPawLeftGrab;
        _singleTapRecognizer.Finished += OnSingleTap;
        _doubleTapRecognizer.Finished += OnDoubleTap;

        OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(OnGlobalUpdate);
    }

    public void Stop()
    {
        _pinchRecognizer.Started -= OnPinchStarted;
        _pinchRecognizer.Finished -= OnPinchFinished;
        _fiveTouchesPawRecognizer.Finished -= OnFiveTouchesPaw;
        _threeTouchesPawGrabRightRecognizer.Finished -= OnThreeTouchesPawRightGrab;
        _threeTouchesPawGrabLeftRecognizer.Finished -= OnThreeTouchesPawLeftGrab;
        _singleTapRecognizer.Finished -= OnSingleTap;
        _doubleTapRecognizer.Finished -= OnDoubleTap;

        OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(OnGlobalUpdate);
    }

    /// <summary>
    /// Each frame every recognizer reads the Input touches itself, in this fixed order, so events
    /// raised in one frame arrive in this order too.
    /// </summary>
    private void OnGlobalUpdate()
    {
        _pinchRecognizer.Recognize();
        _fiveTouchesPawRecognizer.Recognize();
        _threeTouchesPawGrabRightRecognizer.Recognize();
        _threeTouchesPawGrabLeftRecognizer.Recognize();
        _singleTapRecognizer.Recognize();
        _doubleTapRecognizer.Recognize();
    }

    private void OnPinchStarted()
    {
        // The handler is copied to a local before the null check, so an unsubscribe between the
        // check and the call can't lead to a null call.
        var handler = PinchStart;
        if (handler != null) handler();

        // Updated is hooked only between Started and Finished, so Pinch fires only inside a
        // PinchStart/PinchFinish pair.
        _pinchRecognizer.Updated += OnPinchUpdated;
    }

    private void OnPinchUpdated(float pinchValue)
    {
        var handler = Pinch;
        if (handler != null) handler(pinchValue);
    }

    private void OnPinchFinished()
    {
        _pinchRecognizer.Updated -= OnPinchUpdated;

        var handler = PinchFinish;
        if (handler != null) handler();
    }

    private void OnFiveTouchesPaw()
    {
        var handler = FivePawTouch;
        if (handler != null) handler();
    }

    private void OnThreeTouchesPawRightGrab()
    {
        var handler = ThreePawRightGrab;
        if (handler != null) handler();
    }

    private void OnThreeTouchesPawLeftGrab()
    {
        var handler = ThreePawLeftGrab;
        if (handler != null) handler();
    }

    private void OnSingleTap(Vector2 position)
    {
        var handler = SingleTap;
        if (handler != null) handler(position);
    }

    private void OnDoubleTap(Vector2 position)
    {
        var handler = DoubleTap;
        if (handler != null) handler(position);
    }
}
