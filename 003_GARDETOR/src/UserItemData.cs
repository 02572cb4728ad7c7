using System;
using System.Collections.Generic;
using System.Linq;
using PrideRen.Data.Commands;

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

    /// <summary>
    /// The item's template.
    /// </summary>
    public Items Item
    {
        get { return ContentMap.Instance.itemsStorage.GetObjectByKey(itemTplId); }
    }

    /// <summary>
    /// How many the user holds, in all places ("bag", "doll", ...) together.
    /// </summary>
    public int GetCount()
    {
        return place == null ? 0 : place.Values.Sum();
    }

    /// <summary>
    /// Asks the game server to use one of the item from the place (opens a chest, spends a
    /// consumable); the server's change of the user's data follows.
    /// </summary>
    public void Use(string fromPlace, Action onUsed = null)
    {
        new UseItemCmd(id, fromPlace).PrepareAndSend(onUsed, null);
    }

    private class UseItemCmd : BaseCommand
    {
        public string cmd = "useIdItem";
        public string itemId;
        public string place;

        public UseItemCmd(string itemId, string place)
        {
            this.itemId = itemId;
            this.place = place;
        }
    }
}
