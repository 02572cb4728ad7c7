/*
 * Runs the battle tutorial steps one at a time, resuming from the step index saved in
 * IntegrationSettingsController. When a step reports completion, the saved index advances, the
 * step label is published as the global TutorialStep event and the next step starts; past the last
 * step nothing runs.
 */
using PrideRen.EventModel;
using IntegrationSDK;

public class TutorialStepsWatcher
{
  private readonly ITutorialStep[] tutorialSteps =
  {
    new TutorialStepLoadBatle(),
    new TutorialStepKillAnotherPlayer()
  };

  private LazyData<IntegrationSettingsController> _integrationSettings
    = new LazyData<IntegrationSettingsController>(() => IntegrationSettingsController.Get);

  public void Initialize()
  {
    StartNextStep();
  }

  private void StartNextStep()
  {
    int stepIndex = _integrationSettings.Value.TutorialStep;
    if (stepIndex < tutorialSteps.Length)
    {
      tutorialSteps[stepIndex].Start(stepIndex, OnStepCompeted);
    }
  }

  void OnStepCompeted(int completedStepNumber, string stepLabel)
  {
    // Ignores a report whose number no longer matches the saved index, so a stale or repeated
    // completion cannot advance twice.
    if (completedStepNumber != _integrationSettings.Value.TutorialStep)
      return;

    _integrationSettings.Value.TutorialStep++;
    GlobalEvents.GetEvent<TutorialStep>().Publish(stepLabel);
    Logs.AddFormat("Battle tutorial step reached: {0}", LoggerLevel.INFO, stepLabel);
    StartNextStep();
  }
}
