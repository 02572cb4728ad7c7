/*
 * Runs the surface-search step. It asks the AR helper to recalibrate, publishes
 * SurfaceSearching/FadeIn and waits for the plane tracker to report a plane. Two seconds in it
 * publishes SurfaceSearching/Action. After ten seconds without a plane it sends a help message but
 * keeps waiting. A found plane publishes SurfaceSearching/FadeOut, and two seconds later the step
 * kills itself and raises StepFinishedEvent.
 */
using PrideRen.EventModel;
using PrideRen.EventModelUtils;
using UnityEngine;
using UnityEngine.XR.iOS;

/// <summary>
/// Awaits until the plane has been found by Unity AR.
/// </summary>
public class ARTutorialStepOne : ARTutorialStepBase
{
    private const float FindPlaneTimeout = 10f;

    private readonly ARPlaneAnchorTracker _planesTracker;

    private readonly ARHelper _arHelper;

    private readonly vp_Timer.Handle _tooLongTimerHandle;

    private readonly vp_Timer.Handle _fadeTimerHandle;

    public ARTutorialStepOne(ARPlaneAnchorTracker planesTracker, ARHelper arHelper)
    {
        StepIndex = 0;
        _planesTracker = planesTracker;
        _arHelper = arHelper;
        _tooLongTimerHandle = new vp_Timer.Handle();
        _fadeTimerHandle = new vp_Timer.Handle();
    }

    public override void Start()
    {
        base.Start();

        _arHelper.Recalibrate();

        ARTutorStepChangedEventArgs args = new ARTutorStepChangedEventArgs(ARTutorMajorStep.SurfaceSearching, ARTutorMinorStep.FadeIn);
        GlobalEvents.GetEvent<ARTutorStepChangedEvent>().Publish(args);

        _planesTracker.AnchorPlaneFoundEvent += OnPlaneFound;

        // The timeout only sends a message; it never finishes or cancels the step.
        vp_Timer.In(FindPlaneTimeout, PlaneCannotBeFoundForTooLong, _tooLongTimerHandle);
        _tooLongTimerHandle.CancelOnLoad = false;

        vp_Timer.In(2f, OnFadeIn, _fadeTimerHandle);
        _fadeTimerHandle.CancelOnLoad = false;
    }

    /// <summary>
    /// The plane argument is not read, which is why OnFadeIn can pass an empty anchor.
    /// </summary>
    private void OnPlaneFound(ARPlaneAnchor plane)
    {
        _planesTracker.AnchorPlaneFoundEvent -= OnPlaneFound;

        FinishStep();
    }

    private void PlaneCannotBeFoundForTooLong()
    {
        SendUserHelpfulMessage(Lang.Text("ar.limitreason.generalcause", null));
    }

    private void OnFadeIn()
    {
        ARTutorStepChangedEventArgs args = new ARTutorStepChangedEventArgs(ARTutorMajorStep.SurfaceSearching, ARTutorMinorStep.Action);
        GlobalEvents.GetEvent<ARTutorStepChangedEvent>().Publish(args);

        // Planes the tracker already holds are also treated as found. This is checked once, when
        // the fade-in ends.
        if(_planesTracker.PlanesCount > 0)
        {
            OnPlaneFound(new ARPlaneAnchor());
        }
    }

    private void OnFadeOut()
    {
        Finish();
    }

    private void FinishStep()
    {
        ARTutorStepChangedEventArgs args = new ARTutorStepChangedEventArgs(ARTutorMajorStep.SurfaceSearching, ARTutorMinorStep.FadeOut);
        GlobalEvents.GetEvent<ARTutorStepChangedEvent>().Publish(args);

        vp_Timer.In(2f, OnFadeOut, _fadeTimerHandle);
        _fadeTimerHandle.CancelOnLoad = false;
    }

    /// <summary>
    /// Cancels both timers, so a pending help message or fade callback doesn't fire after the step
    /// is killed.
    /// </summary>
    public override void Kill()
    {
        _planesTracker.AnchorPlaneFoundEvent -= OnPlaneFound;
        _tooLongTimerHandle.Cancel();
        _fadeTimerHandle.Cancel();

        base.Kill();
    }

    protected override void Finish()
    {
        Kill();
        base.Finish();
    }
}
