/*
 * Tutorial step that completes on the first load of the battle screen, reporting the label
 * initialize_battle_screen.
 */
using System;
using PrideRen.EventModel;
using evbenia.UI;

/// <summary>
/// Вход в первый бой
/// </summary>
public class TutorialStepLoadBatle : ITutorialStep
{
  public void Start(int stepNumber, Action<int, string> onComplete)
  {
    _stepNumber = stepNumber;
    _onComplete = onComplete;

    GlobalEvents.GetEvent<ScreenLoaded>().Subscribe(OnScreenLoaded);
  }

  private void OnScreenLoaded(ScreenLoadedArgs args)
  {
    if (args.screenId != ScreenID.Battle)
      return;

    // Unsubscribes before reporting, so later battle loads do not repeat the step.
    GlobalEvents.GetEvent<ScreenLoaded>().Unsubscribe(OnScreenLoaded);

    if (_onComplete != null)
      _onComplete(_stepNumber, "initialize_battle_screen");
  }

  private int _stepNumber;
  private Action<int, string> _onComplete;
}
