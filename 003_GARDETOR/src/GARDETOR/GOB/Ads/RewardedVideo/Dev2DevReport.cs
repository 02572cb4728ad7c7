namespace GARDETOR.GOB.Ads.RewardedVideo{
	/// <summary>
	/// Turns an offer reward into a RewardVideoEvent on the engine's global event bus, where the
	/// analytics report picks it up.
	/// </summary>
	public static class Dev2DevReport
	{
		public static void FireRewardVideoEvent(OfferRewards reward, RewardVideoEvent.RewardEventType rewardEventType)
		{
			// A null reward logs a warning and publishes nothing.
			if (reward == null)
			{
				Logs.Add("Dev2DevReport.FireVideoRewardEvent : reward is null.", LoggerLevel.WARNING);
				return;
			}

		    // The popup flag is the inverse of rewardVideoDontShowPopUp, and the shown count comes
		    // from DailyAds at the moment of the call.
		    var args = new RewardVideoEvent.Args(reward.code, rewardEventType, DailyAds.GetShown(), !reward.rewardVideoDontShowPopUp, string.Empty);
			PrideRen.EventModel.GlobalEvents.GetEvent<RewardVideoEvent>().Publish(args);
		}
	}
}
