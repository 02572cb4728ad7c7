/*
 * Tutorial step that completes the first time the local player kills someone other than themself,
 * then stops listening.
 */
using System;
using PrideRen.EventModel;

/// <summary>
/// Killed another player.
/// </summary>
public class TutorialStepKillAnotherPlayer: ITutorialStep
{
  public void Start(int stepNumber, Action<int, string> onComplete)
  {
    _stepNumber = stepNumber;
    _onComplete = onComplete;

    GlobalEvents.GetEvent<KilledEvent>().Subscribe(OnKilledEvent);
  }

  private void OnKilledEvent(KilledArgs args)
  {
    var pl = TransportHelper.LocalPlayer;
    if (pl == null)
      return;

    // Kills by others and self-kills are skipped; with no local player yet, the event is ignored
    // and the step keeps waiting.
    if (args.sourceId != pl.Id || args.destId == pl.Id)
      return;

    GlobalEvents.GetEvent<KilledEvent>().Unsubscribe(OnKilledEvent);

    if (_onComplete != null)
      _onComplete(_stepNumber, "kill_another_player");
  }

  private int _stepNumber;
  private Action<int, string> _onComplete;
}
