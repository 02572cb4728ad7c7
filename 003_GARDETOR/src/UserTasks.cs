/*
 * A task template beyond the generic fields: display assets and colours, order and grouping,
 * rewards and reroll costs by key, and script conditions for visibility and cancelling.
 * UserTaskData reads cancelable, cancelCondition and TaskType from it.
 */
using System.Collections.Generic;
using GARDETOR.GOB;
using PrideRen.AmfModule.NewJsTree;

public class UserTasks : GenericTasks
{
    public int order;
    public int grouping;
    public string pictureAsset;
    public string prizeIconAsset;
    public string rewardText;
    public int rewardItemId;
    public string tutorialButtonLabel;
    public bool isTutorial;
    public string customMainColor;
    public string customSecondaryColor;
    public int taskFinishClientId;
    public string optionalPictureAsset;
    public Dictionary<int, string> rewards;
    public string pictureBackgroundLastDay;
    public Dictionary<int, int> rerollCost;
    public JsMethod visibleCondition;
    public JsMethod cancelCondition;

    public TaskTypes TaskType
    {
        // UserTaskStorage checks this for null before reading isDaily or isAlpha.
        get { return ContentMap.Instance.taskTypes.GetObjectByKey(typeId); }
    }
}
