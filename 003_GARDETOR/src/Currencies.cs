/// <summary>
/// Plain content record of public fields, with no logic of its own.
/// </summary>
public class Currencies
{
    public string code;
    public float rate;
    public string format;
    public float ante;
}
