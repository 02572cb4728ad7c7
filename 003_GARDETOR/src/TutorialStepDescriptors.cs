/// <summary>
/// Holds string constants for tutorial tracking: IntegrationLabel and IntegrationParameter, then
/// step names for starting the tutorial once, showing and clicking the intro, entering the level,
/// showing the outro, finishing or skipping the level and the quest, setting up the battle screen
/// and killing another player. Each step value is its constant's name in lowercase with
/// underscores.
/// </summary>
public static class TutorialStepDescriptors
{
    public const string IntegrationLabel = "Tutorial_step";

    public const string IntegrationParameter = "step";

    public const string StartTutorialOnce = "start_tutorial_once";
    public const string ShowTutorialIntro = "show_tutorial_intro";
    public const string ClickTutorialIntro = "click_tutorial_intro";
    public const string EnterTutorialLevel = "enter_tutorial_level";
    public const string ShowTutorialOutro = "show_tutorial_outro";
    public const string FinishTutorialLevel = "finish_tutorial_level";
    public const string SkipTutorialLevel = "skip_tutorial_level";
    public const string FinishTutorialQuest = "finish_tutorial_quest";
    public const string SkipTutorialQuest = "skip_tutorial_quest";

    public const string InitializeBattleScreen = "initialize_battle_screen";
    public const string KillAnotherPlayer = "kill_another_player";
}
