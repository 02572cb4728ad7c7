namespace evbenia.UI
{
    /// <summary>
    /// The base of the values a window is shown with; each window's Show passes its own kind.
    /// </summary>
    public class BaseWindowShowParams
    {
    }
}
