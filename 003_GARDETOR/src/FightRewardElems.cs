/*
 * Plain content record of public fields, with no logic; stepsForCount is a list of integer ids.
 */
using System.Collections.Generic;

public class FightRewardElems
{
    public int id;
    public int order;
    public string title;
    public string label;
    public int code;
    public string header;
    public string description;
    public bool showCurrentLeague;
    public int achievementStepId;
    public List<int> stepsForCount;
    public string customText;
}
