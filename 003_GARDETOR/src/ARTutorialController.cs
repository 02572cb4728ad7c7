/*
 * Runs the AR tutorial as a chain of five steps, with at most one active step held in
 * _currentStep. StartStep hooks the chosen step's StepFinishedEvent and starts it. When a step
 * raises that event, OnStepFinished unhooks it and starts the step whose StepIndex is one higher.
 * After the last step it records the tutorial as shown, disables AR, hides the tutorial window and
 * shows the social window. Cancel stops the chain at any point.
 */
using UnityEngine.XR.iOS;
using evbenia.UI;

/// <summary>
/// Simulates the whole AR tutorial process.
/// </summary>
public class ARTutorialController
{
    private ARTutorialStepBase _currentStep;

    private readonly ARTutorialStepBase[] _steps;

    public bool InProgress { get { return _currentStep != null; } }

    public ARTutorialController(ARPlaneAnchorTracker planeTracker, ARHelper arHelper)
    {
        // Array order must match each step's StepIndex, because OnStepFinished picks the next step
        // by StepIndex + 1 rather than by its position in this array.
        _steps = new ARTutorialStepBase[5];
        _steps[0] = new ARTutorialStepOne(planeTracker, arHelper);
        _steps[1] = new ARTutorialStepTwo(arHelper);
        _steps[2] = new ARTutorialStepThree(arHelper);
        _steps[3] = new ARTutorialStepFour(arHelper);
        _steps[4] = new ARTutorialStepFive();
    }

    /// <summary>
    /// Starts AR tutorial step
    /// </summary>
    /// <param name="stepIndex"></param>
    public void StartStep(int stepIndex)
    {
        // A call while a step runs is ignored, so no step is hooked or started twice.
        if(InProgress)
        {
            return;
        }

        if(stepIndex < 0 || stepIndex > _steps.Length - 1)
        {
            Logs.AddFormat("ARTutorial error. Bad step index: {0}", LoggerLevel.ERROR, stepIndex);
            return;
        }

        _currentStep = _steps[stepIndex];
        _currentStep.StepFinishedEvent += OnStepFinished;
        _currentStep.Start();
    }

    /// <summary>
    /// Cancels AR tutorial process
    /// </summary>
    public void Cancel()
    {
        if(!InProgress)
        {
            return;
        }

        _currentStep.StepFinishedEvent -= OnStepFinished;
        
        // Kill is called on every step, not only the current one.
        for(int i = 0; i < _steps.Length; i++)
        {
            ARTutorialStepBase step = _steps[i];
            step.Kill();
        }

        _currentStep = null;
    }

    private void OnStepFinished()
    {
        _currentStep.StepFinishedEvent -= OnStepFinished;

        //check whether we're out of bounds
        if(_currentStep.StepIndex + 1 < _steps.Length)
        {
            //if not, start the next step
            _currentStep = _steps[_currentStep.StepIndex + 1];
            _currentStep.StepFinishedEvent += OnStepFinished;
            _currentStep.Start();
        }
        else
        {
            //if so, finish tutorial
            _currentStep = null;
            CustomDataController.Get.SetBool("arTutorialShown", true);

            ARTopManager.Instance.DeinstantiateFakeSceneRightInLobby();
            ARTopManager.Instance.DisableAR();
            NTVARTutorialWindow tutorialWindow = WindowManager.Get.FindWindowInstance<NTVARTutorialWindow>(NTVARTutorialWindow.windowType);
            tutorialWindow.TryHide();
            NTVSocialMainWindow.Show(false, false, false, true);
        }
    }
}
