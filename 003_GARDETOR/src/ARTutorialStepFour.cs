/*
 * Runs the scaling step. After publishing Scaling/FadeIn it listens to the AR helper's zoom
 * changes and, two seconds later, publishes Scaling/Action. Once the user has zoomed both in and
 * out, it publishes Scaling/FadeOut. Two seconds after that it kills itself and raises
 * StepFinishedEvent.
 */
using PrideRen.EventModel;
using PrideRen.EventModelUtils;
using UnityEngine;

/// <summary>
/// Asks user to zoom in and zoom out the map
/// </summary>
public class ARTutorialStepFour : ARTutorialStepBase
{
    private readonly ARHelper _arHelper;

    private readonly vp_Timer.Handle _fadeTimerHandle;

    private bool _zoomInUsed;

    private bool _zoomOutUsed;

    public ARTutorialStepFour(ARHelper arHelper)
    {
        StepIndex = 3;

        _arHelper = arHelper;
        _fadeTimerHandle = new vp_Timer.Handle();
    }

    public override void Start()
    {
        base.Start();

        ARTutorStepChangedEventArgs args = new ARTutorStepChangedEventArgs(ARTutorMajorStep.Scaling, ARTutorMinorStep.FadeIn);
        GlobalEvents.GetEvent<ARTutorStepChangedEvent>().Publish(args);

        _arHelper.ZoomFactorChangedEvent += OnZoomFactorChanged;

        vp_Timer.In(2f, OnFadeIn, _fadeTimerHandle);
        _fadeTimerHandle.CancelOnLoad = false;
    }

    /// <summary>
    /// A change above 1 counts as zooming in and a change below 1 as zooming out; exactly 1 counts
    /// as neither. Both must be seen, in any order and over any number of events: 1.2 then 1.1 is
    /// not enough, and a later 0.9 finishes the step.
    /// </summary>
    private void OnZoomFactorChanged(float change)
    {
        if(change > 1f)
        {
            _zoomInUsed = true;
        }
        else if(change < 1f)
        {
            _zoomOutUsed = true;
        }

        if(_zoomInUsed && _zoomOutUsed)
        {
            // Unhooked before FinishStep, so zooming during the fade-out can't schedule the
            // fade-out again.
            _arHelper.ZoomFactorChangedEvent -= OnZoomFactorChanged;
            FinishStep();
        }
    }

    private void OnFadeIn()
    {
        ARTutorStepChangedEventArgs args = new ARTutorStepChangedEventArgs(ARTutorMajorStep.Scaling, ARTutorMinorStep.Action);
        GlobalEvents.GetEvent<ARTutorStepChangedEvent>().Publish(args);
    }

    private void OnFadeOut()
    {
        Finish();
    }

    private void FinishStep()
    {
        ARTutorStepChangedEventArgs args = new ARTutorStepChangedEventArgs(ARTutorMajorStep.Scaling, ARTutorMinorStep.FadeOut);
        GlobalEvents.GetEvent<ARTutorStepChangedEvent>().Publish(args);

        vp_Timer.In( 2f, OnFadeOut, _fadeTimerHandle);
        _fadeTimerHandle.CancelOnLoad = false;
    }

    public override void Kill()
    {
        _arHelper.ZoomFactorChangedEvent -= OnZoomFactorChanged;

        _fadeTimerHandle.Cancel();
        base.Kill();
    }

    protected override void Finish()
    {
        Kill();
        base.Finish();
    }
}
