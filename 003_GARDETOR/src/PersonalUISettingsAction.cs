/// <summary>
/// Actions on personal UI settings: show, restore defaults, hide, save and load.
/// </summary>
public enum PersonalUISettingsAction
{
    Show,
    RestoreDefaults,
    Hide,
    Save,
    Load
}
