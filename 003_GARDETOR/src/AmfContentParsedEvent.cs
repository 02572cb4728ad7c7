/*
 * Event with no payload; SaleBundlesController subscribes to it with an empty handler.
 */
using PrideRen.EventModel;

public class AmfContentParsedEvent : CompositeEvent {

}
