/// <summary>
/// Integer category ids of the kind IHistoryStorage.GetHistoryElement takes; the values are
/// distinct, 1 and then 3 through 9, and none uses 2.
/// </summary>
public static class HistoryStorageCategory
{
	public const int WatchedWeaponItem = 1;

	public const int WatchedWeaponArsenalKindFirstWatch = 3;

	public const int WatchedWeaponArsenalKindReal = 4;

	public const int WatchedWeaponArsenalKindSaleFirstWatch = 5;
	
	public const int WatchedWeaponArsenalKindSaleReal = 6;
	  
	public const int WatchedWeaponPerk = 7;

	public const int WatchedPlayItem = 8;

	public const int WatchedHubVideo = 9;
}
