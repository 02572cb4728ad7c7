/// <summary>
/// The user's weapons: the slot of the weapon in hand.
/// </summary>
public class WeaponsController
{
    private static readonly WeaponsController _instance = new WeaponsController();

    public static WeaponsController Get
    {
        get { return _instance; }
    }

    public int CurrentWeaponSlotId { get; private set; } = ItemSlotType.Primary;
}
