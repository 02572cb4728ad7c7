/*
 * Content record that the event window reads through Events.Decoration. EventsController uses its
 * ids as keys. Daily and main quest ids select task groups, eventChests lists chest item template
 * ids, and overallRating names a user rating. The four properties resolve ids or codes against
 * ContentMap on every read, without caching.
 */
using System.Collections.Generic;

public class EventDecorations
{
    public int id;
    public string title;
    public string description;
    /// <summary>
    /// Group id; EventsController.GetDailyQuests returns every content task whose groups list
    /// contains it.
    /// </summary>
    public int eventDailyQuests;
    public int eventMainQuests;
    public int eventFreeChest;
    public int eventBigReward;
    public int eventMoney;
    public string background;
    public int eventBucketType;
    public string pictureAssetName;
    public string eventBattleIcon;
    public string mainColor;
    public int questsBuff;
    public int skipCooldownQuests;
    public int rerollQuests;
    public int buyKeys;
    /// <summary>
    /// Item template ids; EventsController.GetUserChests collects the user's items of each, and
    /// null yields no chests.
    /// </summary>
    public List<int> eventChests;
    public string eventWelcomeBg;
    public string rewardVideoChest;
    public string eventMoneyIcon;
    public int eventFreeChestNotif;
    public int eventQuestsBuff;
    public int eventNewQuestNotif;
    public string startEventTitle;
    public string startEventDescription;
    public string finishEventTitle;
    public string finishEventDescription;
    public string shortTitle;
    public string color1;
    public string color2;
    public string color3;
    public string color4;
    public string color5;
    public string color6;
    public string skipCooldownQuestsOfferReward;
    public List<int> eventWindowTabs;
    public int challengeUserTask;
    public int challengeTaskGroup;
    public List<int> eventShopChests;
    /// <summary>
    /// Key into ContentMap's userRatings, read by EventsController.GetEventRating.
    /// </summary>
    public int overallRating;
    public int dailyRating;
    public int eventMoneyStoreGroup;
    public string fairCarouselPictureAssetName;
    public int battleBonusEvent;
    public string battleBonusAttr;
    public string battleBonusPictureAssetName;
    public string windowFrontPictureAssetName;
    public string windowBackPictureAssetName;

    public UserTasks BigReward
    {
        get { return ContentMap.Instance.userTasks.GetObjectByKey(eventBigReward); }
    }

    public UserTasks FreeChest
    {
        get { return ContentMap.Instance.userTasks.GetObjectByKey(eventFreeChest); }
    }

    /// <summary>
    /// The payment position that sells the event's keys for real money.
    /// </summary>
    public PaymentPositions BuyKeys
    {
        get { return ContentMap.Instance.paymentPositions.GetObjectByKey(buyKeys); }
    }

    /// <summary>
    /// The reward for watching a video at the free chest (the offer reward coded rewardVideoChest).
    /// </summary>
    public OfferRewards RewardVideoChest
    {
        // Matches on code rather than id, and Find returns null when no offer reward has this
        // code.
        get { return ContentMap.Instance.offerRewards.GetObjects().Find(reward => reward.code == rewardVideoChest); }
    }
}
