/*
 * Event for reward-video steps; each Args records the video type, the step taken from
 * RewardEventType, the count of adverts already shown and whether a pop-up was involved.
 */
using PrideRen.EventModel;

public class RewardVideoEvent : CompositeEvent<RewardVideoEvent.Args> {
    public enum RewardEventType : byte {
        VideoAdvertOpenWindow,
        VideoAdvertStart,
        VideoAdvertCancel,
        VideoAdvertFinish
    }

    public class Args {
        public int UserLevel;
        public int AdvertsAlreadyShown;
        public bool WithPopUp;
        public string CurrentRewardVideoType;
        public RewardEventType CurrentRewardEventType;
        public string SubRewardVideoType;

        /// <summary>
        /// Reads the level from the current user during construction, so a user must be logged in;
        /// the sub-type defaults to an empty string.
        /// </summary>
        public Args(string rewardVideoType, RewardEventType rewardEventType, int advertsAlreadyShown, bool withPopUp, string subRewardVideoType = "") {
            UserLevel = UserStorage.Get.CurrentUser.GetLevel();
            CurrentRewardVideoType = rewardVideoType;
            CurrentRewardEventType = rewardEventType;
            AdvertsAlreadyShown = advertsAlreadyShown;
            WithPopUp = withPopUp;
            SubRewardVideoType = subRewardVideoType;
        }
    }
}
