using PrideRen.EventModel;

// Game events that the analytics adapter (Metrics/BaseMetricsEventAdapter) turns into metrics.

public class LevelUpArgs
{
    public UserLevelTypes levelType;
    public int oldLevel;
    public int newLevel;
}

public class LevelUpEvent : CompositeEvent<LevelUpArgs> {}

public class GameServicesInAppPurchasedEvent : CompositeEvent<GameServicesInAppPurchasedEvent.Args>
{
    public class Args
    {
        public float price;
        public string priceCurrencyCode;
        public string productId;
        public string orderId;
    }
}

/// <summary>
/// Payload: the nickname CreateUser asked the server for; null when it asked for none and the server named the user.
/// </summary>
public class UserCreatedEvent : CompositeEvent<string> {}

public class ShowedLobbyEvent : CompositeEvent {}

/// <summary>
/// Payload: a tutorial step label (TutorialStepDescriptors).
/// </summary>
public class TutorialStep : CompositeEvent<string> {}

public class RewardedVideoEvent : CompositeEvent<RewardedVideoEvent.Args>
{
    public enum EventType
    {
        VideoAdvertOpenWindow,
        VideoAdvertStart,
        VideoAdvertCancel,
        VideoAdvertFinish
    }

    public class Args
    {
        public EventType EventType;
        public string RewardItem;
        public string AdvertType;
        /// <summary>
        /// How many videos were already shown today.
        /// </summary>
        public int AlreadyShown;
        public string Country;
        public string Lang;
        public string VideoCode;
    }
}

/// <summary>
/// Payload: the lag of a time synchronisation.
/// </summary>
public class BigTSyncLagEvent : CompositeEvent<double> {}

public class UsedDatagramEvent : CompositeEvent {}

/// <summary>
/// Payload: whether the player liked the game.
/// </summary>
public class GameRatedEvent : CompositeEvent<bool> {}

public class TimeSynchronizedEvent : CompositeEvent<double> {}

public class CrossPromoViewedEvent : CompositeEvent<CrossPromoViewedEvent.Args>
{
    public class Args
    {
        public string label;
    }
}

public class VideoHubOpenEvent : CompositeEvent {}

/// <summary>
/// Payload: the id of the watched video.
/// </summary>
public class VideoHubWatchedEvent : CompositeEvent<string> {}

public class BundleLoadingArgs
{
    public enum Types
    {
        Assets
    }

    public enum Stages
    {
        Start,
        Finish
    }

    public Types Type;
    public Stages Stage;
    /// <summary>
    /// Milliseconds since the start of the load.
    /// </summary>
    public long Time;
    public long Size;
}

public class BundleLoadingEvent : CompositeEvent<BundleLoadingArgs> {}
