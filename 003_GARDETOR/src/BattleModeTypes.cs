/// <summary>
/// A battle mode record that holds only its numeric id.
/// </summary>
public class BattleModeTypes
{
    public int id;
}
