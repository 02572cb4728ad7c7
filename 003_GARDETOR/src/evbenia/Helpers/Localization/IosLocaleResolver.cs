using System;
using System.Collections.Generic;

namespace evbenia.Helpers.Localization
{
    /// <summary>
    /// No-op resolver for iOS. Always returns false without resolving a locale.
    /// </summary>
    public sealed class IosLocaleResolver : ILocaleResolver
    {
        public bool TryResolve(Locale locale, List<Locale> lookupLocales, out Locale resolvedLocale)
        {
            if (locale == null)
            {
                throw new ArgumentNullException("locale");
            }
            if (lookupLocales == null)
            {
                throw new ArgumentNullException("lookupLocales");
            }

            // Arguments are still checked so null input throws here just as in other resolvers.
            resolvedLocale = null;
            return false;
        }
    }
}
