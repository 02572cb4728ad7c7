/*
 * Declares delegate types for global callbacks that take zero to three arguments, in void and
 * value-returning forms. In the returning forms the result type R comes last, after the argument
 * types.
 */
using UnityEngine;

#region Un-parameterized

public delegate void vp_GlobalCallback();		// the default multicast delegate

#endregion

#region Returned

public delegate R vp_GlobalCallbackReturn<R>();	// returns 'R'
/// <summary>
/// With one type argument before R, T is the parameter type, so vp_GlobalCallbackReturn&lt;int,
/// string&gt; maps an int to a string.
/// </summary>
public delegate R vp_GlobalCallbackReturn<T, R>(T arg1);
public delegate R vp_GlobalCallbackReturn<T, U, R>(T arg1, U arg2);
public delegate R vp_GlobalCallbackReturn<T, U, V, R>(T arg1, U arg2, V arg3);

#endregion

#region Parameterized

public delegate void vp_GlobalCallback<T>(T arg1);
public delegate void vp_GlobalCallback<T, U>(T arg1, U arg2);
public delegate void vp_GlobalCallback<T, U, V>(T arg1, U arg2, V arg3);

#endregion
