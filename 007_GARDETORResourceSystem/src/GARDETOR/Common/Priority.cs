namespace GARDETOR.Common
{
    /// <summary>
    /// How long a cached asset is kept; unused assets are released up to a given priority, lowest
    /// first.
    /// </summary>
    public enum Priority
    {
        Low = 0,
        Common = 1,
        Middle = 2
    }
}
