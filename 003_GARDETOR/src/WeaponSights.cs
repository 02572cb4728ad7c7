/// <summary>
/// A sight's id, title, type and field of view.
/// </summary>
public class WeaponSights
{
    public int id;
    public string title;
    public int type;
    public float fov;
}
