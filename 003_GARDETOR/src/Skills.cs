/// <summary>
/// A skill record; SkillsController starts each lobby skill at its baseValue.
/// </summary>
public class Skills
{
    public string code;
    public string doc;
    public float baseValue;
    public int groupId;
}
