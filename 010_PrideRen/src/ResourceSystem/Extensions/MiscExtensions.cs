using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace ResourceSystem.Extensions
{
    public static class MiscExtensions
    {
        /// <summary>
        /// Maps the progress of step currentIndex into that step's slice of 0..1, where each step
        /// is worth 1/maxIndex. For example, progress 0.5 at index 1 of 4 gives Lerp(0.25, 0.5,
        /// 0.5) = 0.375. The upper end is capped at maxIndex, so index 2 with length 3 out of 4
        /// spans 0.5 to 1.
        /// </summary>
        public static float LerpProgress(this float progress, int currentIndex, int maxIndex, int length = 1)
        {
            float value = 1f / maxIndex;
            return Mathf.Lerp(currentIndex * value, Mathf.Min(currentIndex + length, maxIndex) * value, progress);
        }

        /// <summary>
        /// Writes a header line and then one line per pair in the form name['key'] = 'value'.
        /// </summary>
        public static string Print<TKey, TValue>(this Dictionary<TKey, TValue> dict, string name)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(string.Format("dictionary '{0}' items:\n", name));
            foreach (KeyValuePair<TKey, TValue> pair in dict)
            {
                stringBuilder.Append(string.Format("{0}['{1}'] = '{2}'\n", name, pair.Key.ToString(), pair.Value.ToString()));
            }
            return stringBuilder.ToString();
        }

        public static string EscapeFilePathForWWW(this string filePath)
        {
            return filePath.Replace("%", "%25");
        }
    }
}
