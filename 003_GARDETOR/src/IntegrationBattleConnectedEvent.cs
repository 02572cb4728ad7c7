/*
 * Event carrying a single float value to its subscribers.
 */
using PrideRen.EventModel;
using UnityEngine;

public class IntegrationBattleConnectedEvent : CompositeEvent<float> {
    
}
