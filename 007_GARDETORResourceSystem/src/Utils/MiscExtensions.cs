/*
 * Small helpers: scaling a step's progress into an overall range, dumping a dictionary as text,
 * and escaping percent signs in a file path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace GARDETOR.ResourceSystem.Utils
{
    public static class MiscExtensions
    {
        /// <summary>
        /// Maps the progress of step currentIndex, spanning length steps, onto overall progress out
        /// of maxIndex steps. The upper bound is capped at maxIndex. Example: progress 0.5, index
        /// 1, maxIndex 4 gives Lerp(0.25, 0.5, 0.5) = 0.375.
        /// </summary>
        public static float LerpProgress(this float progress, int currentIndex, int maxIndex, int length = 1)
        {
            float oneProgress = 1f / maxIndex;

            return Mathf.Lerp(currentIndex * oneProgress, Mathf.Min((currentIndex + length), maxIndex) * oneProgress, progress);
        }

        public static string Print<TKey, TValue>(this Dictionary<TKey, TValue> dict, string name)
        {
            var sb = new StringBuilder();
            sb.Append(string.Format("dictionary '{0}' items:\n", name));
            foreach (var pair in dict)
            {
                // Each entry becomes a line of the form name['key'] = 'value', ended with "\n".
                sb.Append(string.Format("{0}['{1}'] = '{2}'\n", name, pair.Key, pair.Value));
            }

            return sb.ToString();
        }

        public static string EscapeFilePathForWWW(this string filePath)
        {
            // Only '%' is escaped, to "%25", so a literal percent sign in the path is not read as
            // the start of an escape sequence.
            return filePath.Replace("%", "%25");
        }
    }
}
