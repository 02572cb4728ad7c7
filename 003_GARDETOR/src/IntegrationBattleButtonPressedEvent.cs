/*
 * Event carrying a single bool value to its subscribers.
 */
using PrideRen.EventModel;

public class IntegrationBattleButtonPressedEvent : CompositeEvent<bool> {

}
