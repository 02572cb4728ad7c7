using System.Globalization;
using evbenia.Helpers.Localization;

public static class SystemInfoHelper
{
    private static Locale _gameLocale;

    /// <summary>
    /// The locale of the system the client runs on; English where the system names none.
    /// </summary>
    public static Locale SystemLocale
    {
        get
        {
            string name = CultureInfo.CurrentUICulture.Name;
            return Locale.Parse(name.Length > 0 ? name : "en");
        }
    }

    /// <summary>
    /// The locale the game is shown in: the system's until one is chosen.
    /// </summary>
    public static Locale GameLocale
    {
        get { return _gameLocale ?? SystemLocale; }
        set { _gameLocale = value; }
    }
}
