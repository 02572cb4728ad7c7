using System.Globalization;
using evbenia.Helpers.Localization;

public static class Languages
{
    /// <summary>
    /// The locale name of a language id of the server console, read as a Windows locale id (1033
    /// is en-US), in the form SystemInfoHelper's locales print; null for an unknown id.
    /// </summary>
    public static string GetNameById(int id)
    {
        try
        {
            return Locale.Parse(CultureInfo.GetCultureInfo(id).Name).ToString();
        }
        catch (System.Exception e)
        {
            Logs.Add(e);
            return null;
        }
    }
}
