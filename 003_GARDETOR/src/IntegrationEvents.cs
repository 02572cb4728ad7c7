using PrideRen.EventModel;

public class IntegrationLoadingProgressEvent : CompositeEvent<int> {}

/// <summary>
/// Timings and connection state taken when a battle starts.
/// </summary>
public class IntegrationStartBattleArgs {

	public float timeQueueWaiting; //How long was 'battle'(and queue for him in other words) on start
	public float timeBattleLoading; //Time, which was spent during loading
	public string connectionType; //Status of ping during start
	
	public IntegrationStartBattleArgs(
	float timeQueueWaiting, 
	float timeBattleLoading, 
	string connectionType)
	{
		// Fields are set straight from the constructor arguments with no checks.
		this.timeBattleLoading 	= timeBattleLoading;
		this.timeQueueWaiting 	= timeQueueWaiting;
		this.connectionType 	= connectionType;
	}
}
