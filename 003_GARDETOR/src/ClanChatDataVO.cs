using System.Collections.Generic;

public class ClanChatDataVO
{
    public int emblemTplId;
    public List<int> emblems;
    public int clanId;
    public string title;
    public string tag;

    /// <summary>
    /// What is shown for a player in no clan.
    /// </summary>
    public static string NoClan
    {
        get { return Lang.Text("window.clans.no_clan"); }
    }

    /// <summary>
    /// The clan's emblem layers from the bottom; unknown ids are left out.
    /// </summary>
    public List<ClanEmblems> Emblems
    {
        get
        {
            var result = new List<ClanEmblems>();
            foreach (int emblemId in emblems ?? new List<int>())
            {
                ClanEmblems emblem = ContentMap.Instance.clanEmblems.GetObjectByKey(emblemId);
                if (emblem != null)
                {
                    result.Add(emblem);
                }
            }
            return result;
        }
    }
}
