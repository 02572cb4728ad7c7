/*
 * Tracks one matchmaking attempt through the states Ready, Enqueued, Connected and Loading, driven
 * by queue and fight events. It publishes timing events: button pressed, queue wait on connection,
 * and a start-battle summary once the fight loads. Events that arrive in an unexpected state are
 * ignored.
 */
using PrideRen.EventModel;
using UnityEngine;

public class FightConnectionWatcher
{
	private enum State
	{
		Ready,
		Enqueued,
		Connected,
		Loading
	}

	private State _state;

	private float timeButtonPressed;

	private float timeQueueWaiting;

	private float timeBattleLoadingStarted;

	public void Initialize()
	{
		Subscribe();
	}

	private void Subscribe()
	{
		GlobalEvents.GetEvent<SetQueueEvent>().Subscribe(OnSetQueue);
		GlobalEvents.GetEvent<FightConnectInfoEvent>().Subscribe(OnFightConnected);
		GlobalEvents.GetEvent<LeaveQueueEvent>().Subscribe(OnLeaveQueue);
		GlobalEvents.GetEvent<FightLoaded>().Subscribe(OnFightLoaded);
	}

	private void OnSetQueue(SetQueueArgs obj)
	{
		if (_state != State.Ready)
		{
			return;
		}
		timeButtonPressed = Time.time;
		timeQueueWaiting = 0f;
		timeBattleLoadingStarted = 0f;
		GlobalEvents.GetEvent<IntegrationBattleButtonPressedEvent>().Publish(true);
		_state = State.Enqueued;
	}

	private void OnFightConnected()
	{
		if (_state == State.Enqueued)
		{
			_state = State.Connected;
		}
	}

	/// <summary>
	/// Leaving from Enqueued is a cancel, back to Ready. Leaving from Connected ends the wait and
	/// starts loading. For example, pressed at 10s and left at 25s gives a 15s wait.
	/// </summary>
	private void OnLeaveQueue()
	{
		if (_state != State.Enqueued && _state != State.Connected)
		{
			return;
		}
		timeQueueWaiting = Time.time - timeButtonPressed;
		if (_state == State.Enqueued)
		{
			GlobalEvents.GetEvent<IntegrationBattleButtonPressedEvent>().Publish(false);
			_state = State.Ready;
			return;
		}
		timeBattleLoadingStarted = Time.time;
		GlobalEvents.GetEvent<IntegrationBattleConnectedEvent>().Publish(timeQueueWaiting);
		_state = State.Loading;
	}

	private void OnFightLoaded()
	{
		if (_state == State.Loading)
		{
			float time = Time.time;
			float duration = time - timeBattleLoadingStarted;
			// The summary is sent only when both times are positive. Either way, the state returns
			// to Ready.
			if (timeBattleLoadingStarted > 0f && timeQueueWaiting > 0f)
			{
				GlobalEvents.GetEvent<IntegrationStartBattleEvent>().Publish(new IntegrationStartBattleEvent.Args(timeQueueWaiting, duration, timeButtonPressed, ConnectionType.GetName()));
			}
			_state = State.Ready;
		}
	}
}
