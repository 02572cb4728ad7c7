namespace GARDETOR.GOB.Ads.RewardedVideo{
	/// <summary>
	/// Turns an offer reward into a RewardedVideoEvent on the engine's global event bus, where the
	/// analytics report picks it up.
	/// </summary>
	public static class Dev2DevReport
	{
		public static void FireRewardVideoEvent(OfferRewards reward, RewardedVideoEvent.EventType rewardEventType)
		{
			// A null reward logs a warning and publishes nothing.
			if (reward == null)
			{
				Logs.Add("Dev2DevReport.FireVideoRewardEvent : reward is null.", LoggerLevel.WARNING);
				return;
			}

		    // The shown count comes from DailyAds at the moment of the call.
		    var args = new RewardedVideoEvent.Args { EventType = rewardEventType, AdvertType = reward.code, AlreadyShown = DailyAds.GetShown() };
			PrideRen.EventModel.GlobalEvents.GetEvent<RewardedVideoEvent>().Publish(args);
		}
	}
}
