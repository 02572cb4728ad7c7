using UnityEngine;


#region enumerators

/// <summary>
/// these flags control whether a global event requires a listener
/// </summary>
public enum vp_GlobalEventMode
{
	/// <summary>
	/// DONT_REQUIRE_LISTENER is zero, so it is the default mode.
	/// </summary>
	DONT_REQUIRE_LISTENER,	// send event, no error if no listeners are found
	REQUIRE_LISTENER		// send event like always, but send an error if no listeners are found.
}

#endregion
