/// <summary>
/// Plain content record of public fields, with no logic of its own.
/// </summary>
public class DamageTypes
{
    public int id;
    public string label;
    public int code;
    public string title;
    public string resistSkill;
}
