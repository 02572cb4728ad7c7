using System.Collections.Generic;

namespace evbenia.Helpers.Localization
{
    /// <summary>
    /// Picks, from the locales on offer, the one that best serves a wanted locale.
    /// </summary>
    public interface ILocaleResolver
    {
        bool TryResolve(Locale locale, List<Locale> lookupLocales, out Locale resolvedLocale);
    }
}
