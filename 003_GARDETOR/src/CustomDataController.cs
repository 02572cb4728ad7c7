using System.Collections.Generic;
using System.Globalization;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// The user's own settings that the game server keeps for the client: text values by key, read from
/// the user record's "customData" and stored back with storeCustomData.
/// </summary>
public class CustomDataController
{
    private const string DidCancelDailyKey = "didCancelDaily";
    private const string DailiesMarkedKey = "dailiesMarked";

    private static readonly CustomDataController _instance = new CustomDataController();

    private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

    public static CustomDataController Get
    {
        get { return _instance; }
    }

    /// <summary>
    /// Whether the user has cancelled a daily quest once (the first cancel is confirmed).
    /// </summary>
    public bool DidCancelDaily
    {
        get { return GetBool(DidCancelDailyKey); }
        set { SetBool(DidCancelDailyKey, value); }
    }

    /// <summary>
    /// Takes the values from the user's data tree.
    /// </summary>
    public void Load(TreeNode userTree)
    {
        _values.Clear();
        TreeNode customData = userTree.ExtractNodeSafe("user").ExtractNode("customData");
        if (customData != null && customData.DictionaryValue != null)
        {
            foreach (var pair in customData.DictionaryValue)
            {
                _values[pair.Key] = pair.Value.StringValue;
            }
        }
    }

    public string GetValue(string key)
    {
        string value;
        return _values.TryGetValue(key, out value) ? value : null;
    }

    public void SetValue(string key, string value)
    {
        _values[key] = value;
        new StoreCustomDataLuasrvCommand(key, value).PrepareAndSend();
    }

    public bool GetBool(string key)
    {
        return GetValue(key) == bool.TrueString;
    }

    public void SetBool(string key, bool value)
    {
        SetValue(key, value.ToString());
    }

    /// <summary>
    /// Marks every daily quest given until now as seen: keeps the server time of the mark.
    /// </summary>
    public void MarkAllDailies()
    {
        SetValue(DailiesMarkedKey, Utils.TimestampServer().ToString(CultureInfo.InvariantCulture));
    }
}
