/// <summary>
/// The battle tutorial's run.
/// </summary>
public class TutorialController
{
    private static readonly TutorialController _instance = new TutorialController();

    public static TutorialController Get
    {
        get { return _instance; }
    }

    public bool IsSkipped { get; private set; }

    /// <summary>
    /// Skips the tutorial if its settings allow it.
    /// </summary>
    public bool TrySkipTutorial()
    {
        if (!ContentMap.Instance.tutorialSettings.Value.canSkip)
        {
            return false;
        }
        IsSkipped = true;
        return true;
    }
}
