/*
 * Clan rules from the content's one-record clanSettings table, read through
 * ContentMap.clanSettings.Value.
 */
using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;

public class ClanSettings
{
    public Dictionary<int, int> createCost;
    public int maxMembers;
    public int invitesLimit;
    public int requestsLimit;
    public int requestValidity;
    public string validateTitleRe;
    public int minTitleLength;
    public int maxTitleLength;
    public int tagLength;
    public int joinLevelPickerStep;
    public string validateTagRe;
    public double timeBetweenMsg;
    public int clanChatMsgCount;
    public int lengthChatMsg;
    public int defaultClanAvatar;
    public int previewChatMessageMaxLength;
    public double previewChatMessageShowTime;
    public double previewChatMessageHideTime;
    public string aboutClanBanner;
    /// <summary>
    /// The clan view evaluates this with ElmenexHelpers.IsConditionValid before it lets a user who
    /// is not in a clan create one.
    /// </summary>
    public JsMethod createCondition;
    public JsMethod joinCondition;
}
