/// <summary>
/// Ad code strings for rewarded videos: quest, quest progress, activity and challenge, daily and
/// event daily chests, after battle, crate customizing, and a no-reward video. Most values are the
/// constant's name in camelCase with a RewardVideo suffix; NoReward's value is noRewardVideo.
/// </summary>
public static class VideoRewardCodes
{
    public const string Quest = "questRewardVideo";
    public const string NoReward = "noRewardVideo";
    public const string DailyChest = "dailyChestRewardVideo";
    public const string AfterBattle = "afterBattleRewardVideo";
    public const string QuestProgress = "questProgressRewardVideo";
    public const string QuestActivity = "questActivityRewardVideo";
    public const string QuestChallenge = "questChallengeRewardVideo";
    public const string CrateCustomize = "crateCustomizeRewardVideo";
    public const string EventDailyChest = "eventDailyChestRewardVideo";
}
