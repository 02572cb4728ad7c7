/*
 * Chooses the candidate locale closest to a requested one by comparing language, script and region
 * case-insensitively. Candidates must share the language; an exact script-and-region match is
 * taken at once, otherwise a score is used.
 */
using System;
using System.Collections.Generic;

namespace evbenia.Helpers.Localization
{
    /// <summary>
    /// Resolver that matches on the (language, script, region) components directly.
    /// </summary>
    public sealed class ComponentLocaleResolver : ILocaleResolver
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

            Locale bestMatch = null;
            int bestScore = 0;
            for (int i = 0; i < lookupLocales.Count; i++)
            {
                Locale candidate = lookupLocales[i];
                if (candidate == null)
                {
                    continue;
                }

                bool languageEqual = string.Equals(locale.Language, candidate.Language, StringComparison.OrdinalIgnoreCase);
                if (!languageEqual)
                {
                    continue;
                }

                bool scriptEqual = string.Equals(locale.Script, candidate.Script, StringComparison.OrdinalIgnoreCase);
                bool regionEqual = string.Equals(locale.Region, candidate.Region, StringComparison.OrdinalIgnoreCase);
                if (scriptEqual && regionEqual)
                {
                    bestMatch = candidate;
                    break;
                }

                int score = 0;
                if (scriptEqual)
                {
                    // Script counts for 10 and region for 1, so a script-only match (10) beats a
                    // region-only match (1).
                    score += 10;
                }
                if (regionEqual)
                {
                    score += 1;
                }
                // The null check lets the first language match win even at score 0; the strict
                // greater-than keeps the earlier candidate on ties.
                if (bestMatch == null || score > bestScore)
                {
                    bestMatch = candidate;
                    bestScore = score;
                }
            }

            resolvedLocale = bestMatch;
            // False when no candidate shares the language, including an empty list; resolvedLocale
            // is then null.
            return resolvedLocale != null;
        }
    }
}
