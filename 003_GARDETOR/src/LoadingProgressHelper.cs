/// <summary>
/// Reports the loading's progress through its stages (StageLoadingEvent, IPreloader).
/// </summary>
public class LoadingProgressHelper
{
    public enum EStage
    {
    }
}
