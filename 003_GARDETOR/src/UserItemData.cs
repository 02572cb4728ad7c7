using System.Collections.Generic;

public class UserItemData
{
    public string id;
    public double createTime;
    public double expireTime;
    public Dictionary<string, int> tpl;
    public Dictionary<string, int> place;
    public Dictionary<string, int> attrs;
    public Dictionary<int, double> skins;
    public int skinId;
    public int itemTplId;

    /// <summary>
    /// The grade the item's template reference names, 0 for none.
    /// </summary>
    public int gradeId
    {
        get
        {
            int value;
            return tpl != null && tpl.TryGetValue("gradeId", out value) ? value : 0;
        }
    }
}
