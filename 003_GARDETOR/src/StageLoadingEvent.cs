/*
 * Event carrying the current LoadingProgressHelper.EStage value to its subscribers.
 */
using PrideRen.EventModel;

public class StageLoadingEvent : CompositeEvent<LoadingProgressHelper.EStage> {
}
