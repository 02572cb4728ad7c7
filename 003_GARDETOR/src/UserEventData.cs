public class UserEventData
{
    public int id;
    public double started;

    public Events GetEvent()
    {
        return ContentMap.Instance.eventStorage.GetObjectByKey(id);
    }
}
