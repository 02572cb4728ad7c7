/// <summary>
/// A local notification record: id, title, text, group, time and category.
/// </summary>
public class LocalNotifications
{
    public int id;
    public string title;
    public string text;
    public string group;
    public int time;
    public string category;
}
