/*
 * Reads one effect record from a server TreeNode and derives its linked fight effect and its
 * lifetime.
 */
using PrideRen.StreamSerialization.TreeNodeContainer;

public sealed class EffectVO
{
    public string id;
    public int activatorId;
    public double createTime;
    public double removeTime;
    public int fightEffectId;
    public string type;

    public EffectVO(TreeNode amf)
    {
        // A null node, or one with no dictionary, leaves the defaults: null strings and zero
        // numbers.
        if (amf == null || amf.DictionaryValue == null) return;

        id = ElmenexHelpers.ExtractString(amf, "id", string.Empty);
        activatorId = ElmenexHelpers.ExtractInt(amf, "activatorId", 0);
        createTime = ElmenexHelpers.ExtractDouble(amf, "createTime", 0);
        removeTime = ElmenexHelpers.ExtractDouble(amf, "removeTime", 0);
        fightEffectId = ElmenexHelpers.ExtractInt(amf, "fightEffectId", 0);
        type = ElmenexHelpers.ExtractString(amf, "type", string.Empty);
    }

    public int FightEffectID
    {
        get
        {
            return fightEffectId;
        }
    }

    public FightEffect FightEffect
    {
        get
        {
            // Ids of zero or below mean no effect, so they return null without a content lookup.
            if (fightEffectId > 0)
            {
                return ContentMap.Instance.fightEffects.GetObjectByKey(fightEffectId);
            }
            return null;
        }
    }

    public double TTL
    {
        get
        {
            // Gives the difference of the two timestamps, in their own unit. For example, created
            // at 100 and removed at 130 gives 30.
            return removeTime - createTime;
        }
    }
}
