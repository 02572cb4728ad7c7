// Stand-in for the side the analytics SDK wrappers share: the SDK starts at once, and each call
// it receives is kept in Calls and written to the game log.
using System;
using System.Collections.Generic;
using System.Linq;

public abstract class RecordingIntegration : IntegrationBase
{
    public readonly List<string> Calls = new List<string>();

    public override string Version
    {
        get { return "stand-in"; }
    }

    public override bool Supported()
    {
        return true;
    }

    public override void Initialize()
    {
        Record($"Initialize");
        SetInitialized(true);
    }

    protected void Record(FormattableString call)
    {
        string text = FormattableString.Invariant(call);
        Calls.Add(text);
        Logs.Add(Name() + ": " + text, LoggerLevel.INFO);
    }

    protected static string Format(IEnumerable<KeyValuePair<string, object>> parameters)
    {
        return "{" + string.Join(", ", parameters.Select(p => FormattableString.Invariant($"{p.Key}={p.Value}"))) + "}";
    }
}
