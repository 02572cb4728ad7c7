/// <summary>
/// A skill group record: an integer code and whether it is tracked.
/// </summary>
public class SkillGroups
{
    public int code;
    public bool tracked;
}
