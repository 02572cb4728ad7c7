/*
 * Level step data with no logic: id, level and exp, int- or string-keyed dictionaries of rewards,
 * unlocks and step-ups, and script methods for level up and down.
 */
using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;

public class UserLevelSteps
{
    public int levelTypeId;
    public Dictionary<int, int> moneyReward;
    public Dictionary<string, string> descriptionAssetName;
    public Dictionary<int, string> promiseReward;
    public Dictionary<int, int> stepUp;
    public Dictionary<int, string> unlockItems;
    public Dictionary<int, string> rewardItems;
    public int id;
    public int level;
    public int exp;
    public JsMethod levelUpImpact;
    public JsMethod levelDownImpact;
}
