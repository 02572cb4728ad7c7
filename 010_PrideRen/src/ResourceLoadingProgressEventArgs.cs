/*
 * Carries a resource key and its loading progress to event handlers; both are set only at
 * construction.
 */
using UnityEngine;

public class ResourceLoadingProgressEventArgs : System.EventArgs
{
	public ResourceLoadingProgressEventArgs(string key, float progress)
	{
		Key = key;
		Progress = progress;
	}
	
	public string Key {
		get;
		private set;
	}
	
	public float Progress{ get; private set; }
}
