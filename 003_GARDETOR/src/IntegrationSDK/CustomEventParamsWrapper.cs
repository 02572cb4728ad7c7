using System.Collections.Generic;

/// <summary>
/// The parameters of a devtodev custom event, limited to the value types devtodev takes.
/// </summary>
public class CustomEventParamsWrapper
{
    private readonly Dictionary<string, object> _params = new Dictionary<string, object>();

    public IReadOnlyDictionary<string, object> Params
    {
        get { return _params; }
    }

    public void Add(string key, int value)
    {
        _params[key] = value;
    }

    public void Add(string key, double value)
    {
        _params[key] = value;
    }

    public void Add(string key, string value)
    {
        _params[key] = value;
    }

    public void Add(string key, bool value)
    {
        _params[key] = value;
    }
}
