using System.Collections.Generic;

public class ClanChatDataVO
{
    public int emblemTplId;
    public List<int> emblems;
    public int clanId;
    public string title;
    public string tag;
}
