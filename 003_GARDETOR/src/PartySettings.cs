/*
 * A party kind's settings: id, member limit, invite validity and join condition.
 */
using PrideRen.AmfModule.NewJsTree;

public class PartySettings
{
    public int id;
    public int maxMembers;
    public int inviteValidity;
    public JsMethod joinCondition;
}
