/*
 * Drives vp_Timer through Engine frames: timers fire callbacks by game time, and the tests check
 * the order they fired in and that cancelled, replaced and scene-load timers stay silent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TimerTests
{
    public TimerTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void TimersFireOnFramesByGameTime()
    {
        var fired = new List<string>();
        vp_Timer.In(1f, () => fired.Add("once"));
        // First fire at 0.25, then every 0.5 for 3 fires: 0.25, 0.75 and 1.25. The 1.0 "once"
        // falls between them, so six 0.25 frames give tick, tick, once, tick.
        vp_Timer.In(0.25f, () => fired.Add("tick"), 3, 0.5f);

        Engine.Run(6, 0.25f);

        Assert.Equal(new[] { "tick", "tick", "once", "tick" }, fired);
    }

    [Fact]
    public void CancelledReplacedAndSceneLoadTimersDoNotFire()
    {
        var fired = new List<string>();
        var cancelled = new vp_Timer.Handle();
        var reused = new vp_Timer.Handle { CancelOnLoad = false };
        vp_Timer.In(0.5f, () => fired.Add("cancelled"), cancelled);
        vp_Timer.In(0.5f, () => fired.Add("replaced"), reused);
        // Reusing a handle replaces its earlier timer, and CancelOnLoad = false is why this
        // replacement outlives the scene load while "loaded" does not.
        vp_Timer.In(0.75f, () => fired.Add("replacement"), reused);
        vp_Timer.In(0.5f, () => fired.Add("loaded"));
        cancelled.Cancel();

        SceneManager.LoadScene("Lobby");
        Engine.Run(4, 0.25f);

        Assert.Equal(new[] { "replacement" }, fired);
    }
}
