/*
 * Runs the closing step of the AR tutorial. It publishes Finishing/FadeIn, switches to
 * Finishing/Action after one second, then waits for an ARTutorFinishConfirmedEvent. On
 * confirmation it publishes Finishing/FadeOut and, one second later, kills itself and raises
 * StepFinishedEvent through the base Finish.
 */
using PrideRen.EventModel;
using PrideRen.EventModelUtils;
using UnityEngine;

/// <summary>
/// Finishing step of AR tutorial
/// </summary>
public class ARTutorialStepFive : ARTutorialStepBase
{
    private readonly vp_Timer.Handle _fadeTimerHandle;

    public ARTutorialStepFive()
    {
        StepIndex = 4;
        _fadeTimerHandle = new vp_Timer.Handle();
    }

    public override void Start()
    {
        base.Start();

        ARTutorStepChangedEventArgs args = new ARTutorStepChangedEventArgs(ARTutorMajorStep.Finishing, ARTutorMinorStep.FadeIn);
        GlobalEvents.GetEvent<ARTutorStepChangedEvent>().Publish(args);

        // The same handle carries the fade-in timer and later the fade-out timer, so Kill cancels
        // whichever one is pending.
        vp_Timer.In(1f, OnFadeIn, _fadeTimerHandle);
        _fadeTimerHandle.CancelOnLoad = false;

        GlobalEvents.GetEvent<ARTutorFinishConfirmedEvent>().Subscribe(OnFinishConfirmed);
    }

    /// <summary>
    /// Unsubscribes first, so a repeated confirmation can't start the fade-out again.
    /// </summary>
    private void OnFinishConfirmed()
    {
        GlobalEvents.GetEvent<ARTutorFinishConfirmedEvent>().Unsubscribe(OnFinishConfirmed);

        FinishStep();
    }

    private void OnFadeIn()
    {
        ARTutorStepChangedEventArgs args = new ARTutorStepChangedEventArgs(ARTutorMajorStep.Finishing, ARTutorMinorStep.Action);
        GlobalEvents.GetEvent<ARTutorStepChangedEvent>().Publish(args);
    }

    private void OnFadeOut()
    {
        Finish();
    }

    private void FinishStep()
    {
        ARTutorStepChangedEventArgs args = new ARTutorStepChangedEventArgs(ARTutorMajorStep.Finishing, ARTutorMinorStep.FadeOut);
        GlobalEvents.GetEvent<ARTutorStepChangedEvent>().Publish(args);

        vp_Timer.In(1f, OnFadeOut, _fadeTimerHandle);
        _fadeTimerHandle.CancelOnLoad = false;
    }

    public override void Kill()
    {
        GlobalEvents.GetEvent<ARTutorFinishConfirmedEvent>().Unsubscribe(OnFinishConfirmed);

        _fadeTimerHandle.Cancel();
        base.Kill();
    }

    /// <summary>
    /// Kill runs before StepFinishedEvent is raised, so this step is unhooked before the controller
    /// starts anything after it.
    /// </summary>
    protected override void Finish()
    {
        Kill();
        base.Finish();
    }
}
