/*
 * Snapshots the mobile input settings and mouse sensitivity on the first Initialize. On each
 * LeaveRoomEvent it compares the current values with that snapshot. A changed flag is reported
 * under its own name. A sensitivity change reports both the previous and the current value. When
 * anything changed, the snapshot is replaced and the parameter list goes to the callback;
 * otherwise nothing happens.
 */
using System.Collections.Generic;
using PrideRen.EventModel;
using UnityEngine;

public class InputSettingsWatcher
{
	private struct InputSettingsSnapshot
	{
		public bool autoFire;

		public bool autoAim;

		public bool autoHorizon;

		public bool enableStickMovement;

		public float sensitive;
	}

	private bool _initialized;

	private System.Action<List<KeyValuePair<string, object>>> _onChangeCallback;

	private InputSettingsSnapshot _inputSettings;

	public void Initialize(System.Action<List<KeyValuePair<string, object>>> onChangeCallback)
	{
		// Only the first call takes effect; later calls, and their callbacks, are ignored.
		if (!_initialized)
		{
			_onChangeCallback = onChangeCallback;
			_inputSettings = GetCurrentSettings();
			Subscribe();
			_initialized = true;
		}
	}

	private InputSettingsSnapshot GetCurrentSettings()
	{
		return new InputSettingsSnapshot
		{
			autoFire = MobileSettingsController.Get.AutoFire,
			autoAim = MobileSettingsController.Get.AutoAim,
			autoHorizon = MobileSettingsController.Get.AutoHorizon,
			enableStickMovement = MobileSettingsController.Get.EnableStickMovement,
			sensitive = MouseController.Get.Sensitive
		};
	}

	private void Subscribe()
	{
		GlobalEvents.GetEvent<LeaveRoomEvent>().Subscribe(OnLeaveRoom);
	}

	private void OnLeaveRoom()
	{
		InputSettingsSnapshot newSettings = GetCurrentSettings();
		List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
		if (_inputSettings.autoFire != newSettings.autoFire)
		{
			parameters.Add(new KeyValuePair<string, object>("autoFire", MobileSettingsController.Get.AutoFire));
		}
		if (_inputSettings.autoAim != newSettings.autoAim)
		{
			parameters.Add(new KeyValuePair<string, object>("autoAim", MobileSettingsController.Get.AutoAim));
		}
		if (_inputSettings.autoHorizon != newSettings.autoHorizon)
		{
			parameters.Add(new KeyValuePair<string, object>("autoHorizon", MobileSettingsController.Get.AutoHorizon));
		}
		if (_inputSettings.enableStickMovement != newSettings.enableStickMovement)
		{
			parameters.Add(new KeyValuePair<string, object>("enableStickMovement", MobileSettingsController.Get.EnableStickMovement));
		}
		// Approximate comparison, so float noise in the sensitivity is not reported as a change.
		if (!Mathf.Approximately(_inputSettings.sensitive, newSettings.sensitive))
		{
			parameters.Add(new KeyValuePair<string, object>("prevSensitive", _inputSettings.sensitive));
			parameters.Add(new KeyValuePair<string, object>("currentSensitive", newSettings.sensitive));
		}
		if (parameters.Count > 0)
		{
			// The snapshot advances only when something changed, so the next comparison is against
			// the last reported values.
			_inputSettings = newSettings;
			if (_onChangeCallback != null)
			{
				_onChangeCallback(parameters);
			}
		}
	}
}
