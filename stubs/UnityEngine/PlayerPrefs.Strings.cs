// Stand-in for the engine's PlayerPrefs: the string values and key removal.
namespace UnityEngine
{
    public static partial class PlayerPrefs
    {
        public static string GetString(string key, string defaultValue = "")
        {
            lock (Sync)
            {
                return Values.TryGetValue(key, out string text) ? text : defaultValue;
            }
        }

        /// <summary>
        /// The file keeps a value on one line, so line breaks become spaces.
        /// </summary>
        public static void SetString(string key, string value)
        {
            lock (Sync)
            {
                Values[key] = value.Replace('\r', ' ').Replace('\n', ' ');
            }
        }

        public static void DeleteKey(string key)
        {
            lock (Sync)
            {
                Values.Remove(key);
            }
        }
    }
}
