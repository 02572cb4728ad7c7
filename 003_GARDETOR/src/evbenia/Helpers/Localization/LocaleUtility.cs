/*
 * Resolves a requested locale against candidate locales by first asking an optional platform
 * resolver and then falling back to a ComponentLocaleResolver. The platform resolver is readonly
 * and set to null in the static constructor, so every call in this code goes to the default
 * resolver.
 */
using evbenia.Helpers.Localization;
using System.Collections.Generic;
using System;

namespace evbenia.Helpers.Localization
{
	public static class LocaleUtility
	{
		static readonly ILocaleResolver _defaultLocaleResolverInstance;
		static readonly ILocaleResolver _platformLocaleResolverInstance;

		static LocaleUtility()
		{
			_defaultLocaleResolverInstance = new ComponentLocaleResolver();
			_platformLocaleResolverInstance = null;
		}

		static ILocaleResolver DefaultLocaleResolver {
			get { return _defaultLocaleResolverInstance; }
		}

		static ILocaleResolver PlatformLocaleResolver {
			get { return _platformLocaleResolverInstance; }
		}

		public static bool TryResolve(Locale locale, List<Locale> lookupLocales, out Locale resolvedLocale) {
			// Attempt platform-specific locale resolution first
			if (PlatformLocaleResolver != null && PlatformLocaleResolver.TryResolve(locale, lookupLocales, out resolvedLocale) && string.Equals(locale.Language, resolvedLocale.Language, StringComparison.OrdinalIgnoreCase)) {
				return true;
			}

			// Otherwise try to resolve locale using the default resolver, i.e. the main resolver, not the platform one
			return DefaultLocaleResolver.TryResolve(locale, lookupLocales, out resolvedLocale);
		}
	}
}
