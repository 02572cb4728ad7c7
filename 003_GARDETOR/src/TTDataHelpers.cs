/// <summary>
/// Requests about the user's data.
/// </summary>
public static class TTDataHelpers
{
    /// <summary>
    /// Asks the game server to open one of the chests from the bag; the rewards come back as a
    /// change of the user's data.
    /// </summary>
    public static void OpenChest(UserItemData chest)
    {
        chest.Use(UserItemsController.Bag);
    }
}
