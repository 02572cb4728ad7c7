#region enumerators

/// <summary>
/// these flags control how a target event will behave when handling a call.
/// </summary>
public enum vp_TargetEventOptions
{
	/// <summary>
	/// DontRequireReceiver is 1, so a value of zero means no option is set.
	/// </summary>
	DontRequireReceiver	= (1 << 0),	// send event, no error if no receiver is found
	RequireReceiver     = (1 << 1),	// send event like always, but send an error if no receiver is found
	IncludeInactive     = (1 << 2)	// send event to receiver even when the target is disabled (OnEnable && OnDisable)
}

#endregion
