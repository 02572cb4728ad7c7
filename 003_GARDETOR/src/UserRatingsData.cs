/// <summary>
/// One rating's id, chunk, value and event start time.
/// </summary>
public class UserRatingsData
{
    public int id;
    public string chunk;
    public int value;
    public double eventStarted;
}
