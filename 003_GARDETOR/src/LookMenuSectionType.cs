/// <summary>
/// The two look-menu sections, Amunition and Backpack, as 0 and 1.
/// </summary>
public enum LookMenuSectionType 
{ 
    Amunition, 
    Backpack 
}
