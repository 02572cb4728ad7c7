/// <summary>
/// Item slots (Items.slotId): each is one bit, so that slots combine into masks.
/// </summary>
public static class ItemSlotType
{
    public const int Primary = 1;
    public const int Secondary = 2;
    public const int Grenade = 8;
    public const int Medkit = 16;
    public const int Belt = 32;
    public const int Hat = 256;
    public const int Body = 512;
    public const int Trousers = 1024;

    /// <summary>
    /// The weapon slots.
    /// </summary>
    public static bool IsMainSlot(int slotId)
    {
        return slotId == Primary || slotId == Secondary;
    }
}
