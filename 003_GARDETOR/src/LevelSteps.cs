/// <summary>
/// A level step record: its id, level number and experience amount.
/// </summary>
public class LevelSteps
{
    public int id;
    public int level;
    public int exp;
}
