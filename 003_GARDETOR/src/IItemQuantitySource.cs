/// <summary>
/// Returns an int quantity for a given int item id.
/// </summary>
public interface IItemQuantitySource
{
    int GetQuantity(int itemId);
}
