using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;

public class UserTasks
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
    public int id;
    public string title;
    public int typeId;
    public int validity;
    public int reachValidity;
    public bool cancelable;
    public string assignedText;
    public string reachedText;
    public string impactDescription;
    public int localNotificationId;
    public List<int> groups;
    public JsMethod visibleCondition;
    public JsMethod cancelCondition;
}
