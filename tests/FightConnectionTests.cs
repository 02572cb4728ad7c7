/*
 * Drives the queue-to-battle event chain on the stepped engine clock and checks the timings that
 * the battle-start event reports.
 */
using PrideRen.EventModel;
using UnityEngine;
using Xunit;

public class FightConnectionTests
{
    public FightConnectionTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void BattleStartReportsTheQueueWaitAndTheLoadTime()
    {
        using (new StartedGame())
        {
            IntegrationStartBattleEvent.Args started = null;
            var token = GlobalEvents.GetEvent<IntegrationStartBattleEvent>().Subscribe(args => started = args, true);
            float pressed = Time.time;
            GlobalEvents.GetEvent<SetQueueEvent>().Publish(new SetQueueArgs());
            Engine.Step(2f);
            GlobalEvents.GetEvent<FightConnectInfoEvent>().Publish();
            GlobalEvents.GetEvent<LeaveQueueEvent>().Publish();
            Engine.Step(3f);
            GlobalEvents.GetEvent<FightLoaded>().Publish();
            token.Dispose();

            // The queue wait is the 2 s step between SetQueue and the connect info, and the load
            // time is the 3 s step between leaving the queue and FightLoaded. The press time is
            // the clock reading taken just before SetQueue.
            Assert.Equal(2f, started.timeQueueWaiting, 3);
            Assert.Equal(3f, started.timeBattleLoading, 3);
            Assert.Equal(pressed, started.timeButtonPressed);
        }
    }
}
