// Stand-in for the engine's PlayerPrefs: the float values.
using System.Globalization;

namespace UnityEngine
{
    public static partial class PlayerPrefs
    {
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            lock (Sync)
            {
                // The stored text is parsed whatever type set it, so a non-number throws; Unity
                // returns defaultValue for a key of another type.
                return Values.TryGetValue(key, out string text) ? float.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
            }
        }
    }
}
