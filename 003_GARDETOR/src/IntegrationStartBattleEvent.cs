/*
 * Event whose payload records three timing values and a connection-type string for a battle start;
 * Args stores each constructor argument unchanged in its public field.
 */
using PrideRen.EventModel;

public class IntegrationStartBattleEvent : CompositeEvent<IntegrationStartBattleEvent.Args> {
    public class Args {
        public float timeQueueWaiting;
        public float timeBattleLoading;
        public float timeButtonPressed;
        public string connectionType;

        public Args(float timeQueueWaiting, float timeBattleLoading, float timeButtonPressed, string connectionType) {
            this.timeQueueWaiting = timeQueueWaiting;
            this.timeBattleLoading = timeBattleLoading;
            this.timeButtonPressed = timeButtonPressed;
            this.connectionType = connectionType;
        }
    }
}
