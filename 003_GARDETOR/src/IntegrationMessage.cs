/*
 * Integration-layer message holding a type from the fixed MessageType list, an untyped payload,
 * and a creation timestamp. All three are set once in the constructor.
 */
using GARDETOR.GOB.Utilities;

public class IntegrationMessage
{
	public enum MessageType
	{
		ApplicationInstalled,
		ApplicationLaunched,
		FirstLoadingStarted,
		FirstLoadingFinished,
		LoadingStarted,
		LoadingFinished,
		LoadingResources,
		GameStarted,
		GameRated,
		GameServicesSignedIn,
		InputSettingsChanged,
		UserInfoLoaded,
		UserCreated,
		StartBattle,
		LevelUp,
		Payment,
		StoreBuy,
		StageLoading,
		TutorialStep,
		WindowShowed,
		InstrumentationTestStarted,
		Paused,
		IntegrationInitialized,
		IntegrationDisabled,
		FigthStarted,
		FightStatReceived,
		BattleButtonPressed,
		BattleConnected,
		AmfContentParsed,
		AdvertBannerClickResults,
		NearbyConnected,
		NearbyBattleStart,
		NearbyRoomCreated,
		RewardVideo,
		GroupFight,
		BigTSyncLag,
		IsUsedDatagram,
		TimeSynchronized,
		CrossPromoViewed,
		VideoHubOpen,
		VideoHubWatched
	}

	public MessageType type
	{
		get;
		private set;
	}

	public object payload
	{
		get;
		private set;
	}

	public long timestamp
	{
		get;
		private set;
	}

	public IntegrationMessage(MessageType type, object payload)
	{
		this.type = type;
		this.payload = payload;
		// Taken at construction from DateTimeUtils.UnixTimeNow and cast to long, so it records
		// when the message was built, not when it was handled.
		timestamp = (long)DateTimeUtils.UnixTimeNow();
	}
}
