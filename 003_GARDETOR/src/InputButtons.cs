/// <summary>
/// Integer indices for input buttons, numbered consecutively from 0 for ATTACK to 8 for JUMP.
/// </summary>
public static class InputButtons
{
    public const int ATTACK = 0;
	public const int ZOOM = 1;
	public const int RELOAD = 2;
	public const int RUN = 3;
	public const int MELEE = 4;
	public const int GRENADE = 5;
	public const int CONSUMABLE = 6;
	public const int PISTOL_BARRAGE = 7;
	public const int JUMP = 8;
}
