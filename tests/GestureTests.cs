/*
 * Feeds fake touch frames to the pinch, tap and three-finger grab recognizers, calling Recognize
 * once per frame, and records what each recognizer's events report.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GestureTests
{
    public GestureTests()
    {
        Engine.Reset();
        // Starts each test with no touches.
        Engine.SetTouches();
    }

    /// <summary>
    /// Sets one frame of touches, one per x value, all on y = 0 and all in the same phase.
    /// </summary>
    private static void Touch(TouchPhase phase, params float[] xs)
    {
        Engine.SetTouches(xs.Select(x => new Touch { position = new Vector2(x, 0), phase = phase }).ToArray());
    }

    [Fact]
    public void PinchReportsTheAmplifiedGapRatioUntilTheTouchCountChanges()
    {
        var seen = new List<string>();
        var pinch = new PinchGestureRecognizer(1.5f);
        pinch.Started += () => seen.Add("start");
        pinch.Updated += ratio => seen.Add(ratio.ToString("0.#####", System.Globalization.CultureInfo.InvariantCulture));
        pinch.Finished += () => seen.Add("finish");

        foreach (float x in new[] { 100f, 120f, 120.2f, 20f })
        {
            Touch(TouchPhase.Moved, 0, x);
            pinch.Recognize();
        }
        Touch(TouchPhase.Moved, 0, 20, 40);
        pinch.Recognize();

        // Gaps of 100 and then 120 give a start and then 1.3, which is the 1.2 gap ratio with its
        // distance from 1 scaled by 1.5. The small step to 120.2 reports nothing, the collapse to
        // 20 reports 0.00001, and the third finger ends the gesture.
        Assert.Equal(new[] { "start", "1.3", "0.00001", "finish" }, seen);
    }

    [Fact]
    public void SingleTapFiresOnlyWhenALoneTouchBegins()
    {
        var taps = new List<Vector2>();
        var tap = new SingleTapRecognizer();
        tap.Finished += taps.Add;

        Touch(TouchPhase.Began, 30);
        tap.Recognize();
        Touch(TouchPhase.Moved, 30);
        tap.Recognize();
        Touch(TouchPhase.Began, 30, 60);
        tap.Recognize();

        // Only the first frame counts: a moved touch, and a touch that begins alongside another,
        // produce no tap.
        Assert.Equal(new[] { new Vector2(30, 0) }, taps);
    }

    [Fact]
    public void ThreeFingerGrabNeedsEveryFingerPastTheDistanceInItsDirectionOncePerTouch()
    {
        int right = 0;
        int left = 0;
        var rightGrab = new ThreeTouchesPawGrabRecognizer(300);
        var leftGrab = new ThreeTouchesPawGrabRecognizer(300, ThreeTouchesPawGrabRecognizer.GrabDirection.Left);
        rightGrab.Finished += () => right++;
        leftGrab.Finished += () => left++;

        foreach (float[] xs in new[] { new[] { 0f, 10, 20 }, new[] { 301f, 10, 321 }, new[] { 301f, 311, 321 }, new[] { 400f, 411, 421 },
            new[] { 0f, 0 }, new[] { 0f, 10, 20 }, new[] { 301f, 311, 321 } })
        {
            Touch(TouchPhase.Moved, xs);
            rightGrab.Recognize();
            leftGrab.Recognize();
        }

        // The right grab fires on the third frame, when all three fingers are at least 300 right
        // of their start. It doesn't fire again on the fourth frame. It fires again after the
        // two-finger frame ends the touch and a new one starts. The left grab never fires.
        Assert.Equal((2, 0), (right, left));
    }
}
