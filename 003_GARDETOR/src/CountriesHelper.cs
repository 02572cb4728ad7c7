/// <summary>
/// Country flags.
/// </summary>
public static class CountriesHelper
{
    public enum NoCountryBehaviour
    {
        Hide,
        ShowDefault
    }

    /// <summary>
    /// Puts the flag of the country code on the texture. For a code with no country, ShowDefault
    /// leaves the texture blank and Hide hides it.
    /// </summary>
    public static void LoadFlagInTexture(UITexture texture, string countryCode, NoCountryBehaviour noCountryBehaviour)
    {
        Countries country = ContentMap.Instance.countries.GetObjects().Find(c => !string.IsNullOrEmpty(countryCode) && c.code == countryCode);
        texture.enabled = country != null || noCountryBehaviour == NoCountryBehaviour.ShowDefault;
        if (country != null)
        {
            evbenia.ImageLoader.SetImage(texture, country.flagPicture);
        }
        else
        {
            evbenia.ImageLoader.Cleanup(texture);
        }
    }
}
