/*
 * Keeps one MonoBehaviour instance alive across scene loads and records, through a message
 * handler, that a test case was started.
 */
using UnityEngine;

public class AndroidNativePluginController : MonoBehaviour {

	private static bool _testCaseMode;
	private static AndroidNativePluginController _instance;

	public static AndroidNativePluginController Get { get { return _instance; } }
	public static bool testCaseMode { get { return _testCaseMode; } }

	void Awake () {
		// The first instance takes the static slot and survives scene loads; any later copy
		// destroys its own GameObject.
		if (_instance == null) {
			_instance = this;
			FirstTimeAwake();
			DontDestroyOnLoad(this);
		} else if (_instance != this) {
			Destroy(gameObject);
		}
	}

	void FirstTimeAwake() {

	}

	#region Unity MessageHandler methods

	void StartTestCase(string testCaseName) {
		_testCaseMode = true;
	}

	#endregion
}
