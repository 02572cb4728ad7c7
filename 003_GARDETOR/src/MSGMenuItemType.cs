/// <summary>
/// Message menu item kinds: News as 0 and Invites as 1.
/// </summary>
public enum MSGMenuItemType 
{ 
    News,
    Invites
}
