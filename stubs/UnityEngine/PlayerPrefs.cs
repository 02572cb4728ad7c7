// Stand-in for the engine's PlayerPrefs: settings kept across runs in a file under the player's
// data folder (Application.persistentDataPath), written on Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static partial class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        private static readonly object Sync = new object();
        private static string _path;
        private static Dictionary<string, string> _values;

        public static int GetInt(string key, int defaultValue = 0)
        {
            lock (Sync)
            {
                return Values.TryGetValue(key, out string text) ? int.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
            }
        }

        public static void SetInt(string key, int value)
        {
            lock (Sync)
            {
                Values[key] = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public static void Save()
        {
            lock (Sync)
            {
                Dictionary<string, string> values = Values;
                File.WriteAllLines(_path, values.Select(p => p.Key + "\t" + p.Value));
            }
        }

        /// <summary>
        /// The values of the current data folder, read from its file when the folder changes.
        /// </summary>
        private static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, FileName);
                if (path != _path)
                {
                    _path = path;
                    _values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(line => line.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }
    }
}
