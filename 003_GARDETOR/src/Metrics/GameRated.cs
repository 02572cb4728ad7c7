/*
 * Metric recording whether the player liked the game, taken straight from the GameRatedEvent flag.
 */
namespace Metrics
{
    public class GameRated : MetricEvent
    {
        public const string LikeKey = "liked";
        public readonly bool Like;

        public GameRated(bool like)
        {
            Like = like;
        }

        #region Implementation of IMetricEvent

        public override string MetricName => "Game_Rated";

        #endregion
    }
}
