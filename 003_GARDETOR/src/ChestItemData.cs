/// <summary>
/// Holds a chest item's id, count and time, all set together by the constructor.
/// </summary>
public class ChestItemData
{    
    public int id;      
    public int count;    
    public int time;   

    public ChestItemData(int id, int count, int time)
    {
        this.id = id;
        this.count = count;
        this.time = time;
    }


}
