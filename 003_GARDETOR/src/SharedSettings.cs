/*
 * Keeps key-value settings in one JSON object that is loaded from the file on first use and
 * written back whole on each Set.
 */
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Settings kept across runs, by key, in a JSON file under the persistent data folder.
/// </summary>
public static class SharedSettings
{
    private const string FileName = "SharedSettings.json";

    private static JObject _values;
    private static string _path;

    private static JObject Values
    {
        get
        {
            string path = Path.Combine(Application.persistentDataPath, FileName);
            // Reloads when the persistent data path has changed, so values are never read from or
            // saved to a stale file.
            if (_values == null || _path != path)
            {
                _path = path;
                _values = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
            }
            return _values;
        }
    }

    public static T Get<T>(string key, T defaultValue = default(T))
    {
        var token = Values[key];
        // A missing key gives defaultValue; a present key is converted to T.
        return token == null ? defaultValue : token.ToObject<T>();
    }

    public static void Set<T>(string key, T value)
    {
        // Reading Values first also sets _path, which the write below needs.
        var values = Values;
        values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        // Each Set rewrites the whole file with every key.
        File.WriteAllText(_path, values.ToString(Formatting.Indented));
    }
}
