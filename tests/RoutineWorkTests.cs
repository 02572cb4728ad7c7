/*
 * Checks how coroutine tasks follow the engine's frames and time. Start runs the routine up to its
 * first yield, each Engine.Step moves one frame, and WaitForSeconds holds until enough stepped
 * time has passed. A stopped task takes no more steps. A task wrapping an async operation calls
 * its callback once the operation completes.
 */
using System.Collections;
using System.Collections.Generic;
using GARDETOR.RoutineWork;
using UnityEngine;
using Xunit;

public class RoutineWorkTests
{
    public RoutineWorkTests()
    {
        Engine.Reset();
    }

    private static IEnumerator Steps(List<int> log)
    {
        log.Add(Time.frameCount);
        yield return null;
        log.Add(Time.frameCount);
        yield return new WaitForSeconds(0.1f);
        log.Add(Time.frameCount);
    }

    [Fact]
    public void CoroutineTaskAdvancesWithEngineFrames()
    {
        var log = new List<int>();
        var task = RoutineManager.CreateCoroutineTask(Steps(log));
        task.Start();
        // Start runs the first step at once, on frame 0.
        Assert.Equal(new[] { 0 }, log);

        Engine.Step(0.05f);
        Assert.Equal(new[] { 0, 1 }, log);
        // The wait began on frame 1. By frame 2 only 0.05 has passed, so nothing new is logged.
        Engine.Step(0.05f);
        Assert.Equal(2, log.Count);
        Engine.Step(0.05f);
        Engine.Step(0.05f);
        // Frame 3 brings the total to 0.1, so the routine resumes and logs 3.
        Assert.Equal(new[] { 0, 1, 3 }, log);
    }

    [Fact]
    public void StoppedTaskAndOperationCallback()
    {
        var log = new List<int>();
        var task = RoutineManager.CreateCoroutineTask(Steps(log));
        task.Start();
        task.Stop();
        // Five more frames pass, and still only the entry from Start is in the log.
        Engine.Run(5, 0.05f);
        Assert.Single(log);

        bool called = false;
        var operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Battle");
        RoutineManager.CreateCoroutineTask(operation, () => called = true).Start();
        Assert.False(called);
        Engine.Run(2);
        Assert.True(called);
        // Running the tasks leaves a runner object with this name in the scene.
        Assert.NotNull(GameObject.Find("[RoutineRunner_Coroutine]"));
    }
}

public class ConnectionTypeTests
{
    [Fact]
    public void WithoutTheAndroidPluginTheNetworkTypeIsOther()
    {
        Assert.Equal(-3, ConnectionType.Get());
        Assert.Equal("other", ConnectionType.GetName());
    }
}
