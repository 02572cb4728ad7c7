/// <summary>
/// A notification category record that holds only a label.
/// </summary>
public class LocalNotificationCategories
{
    public string label;
}
