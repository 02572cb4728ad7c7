/*
 * Tracks how many more times each sale bundle with a daily limit may be offered, and persists
 * those counters as JSON in shared settings. Init subscribes to session events: loading user info
 * restores the saved counters, and logout drops them from memory without saving. GetActiveBundles
 * filters content bundles by visibility condition and remaining count, and clears counters whose
 * 24-hour window has passed. ReduceBundleLimit and ExhaustBundleLimit change counters only in
 * memory, so Save or ResetAndSave must be called to keep them.
 */
using System;
using System.Collections.Generic;
using PrideRen.EventModel;
using UnityEngine;

public sealed class SaleBundlesController {
    [Serializable]
    private class SavedLimitCollection {
        public int userId;
        public SavedLimitEntry[] entries;
    }
    [Serializable]
    private class SavedLimitEntry
    {
        public Int32 saleBundleTplId;
        public double limitResetTime;
        public int limit;
    }

    private const string LimitSettingsKey = "key_SavedLimitCollection";

    private static SaleBundlesController _instance = null;
    public static SaleBundlesController Get {
        get {
            if (_instance == null) {
                _instance = new SaleBundlesController();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Keyed by bundle; only bundles with a dailyLimit of at least 1 ever get an entry, either
    /// through GetBundleLimit or through loading.
    /// </summary>
    private readonly Dictionary<SaleBundles, SavedLimitEntry> _bundlesShowLimits = new Dictionary<SaleBundles, SavedLimitEntry>();

    public void Init() {
        GlobalEvents.GetEvent<LogoutEvent>().Subscribe(OnLogoutEvent);
        GlobalEvents.GetEvent<AmfContentParsedEvent>().Subscribe(OnAmfContentParsedEvent);
        GlobalEvents.GetEvent<UserInfoLoadedEvent>().Subscribe(OnUserInfoLoadedEvent);
    }
    private void OnUserInfoLoadedEvent() {
        LoadLimitData();
    }
    private void OnAmfContentParsedEvent() {
    }
    private void OnLogoutEvent() {
        _bundlesShowLimits.Clear();
    }

    public List<SaleBundles> GetActiveBundles() {
        List<SaleBundles> activeBundles = new List<SaleBundles>();

        foreach (SaleBundles saleBundle in ContentMap.Instance.saleBundles.GetObjects()) {
            if(!ElmenexHelpers.IsConditionValid(saleBundle.visibleCondition)) {
                continue;
            }
            SavedLimitEntry savedLimitEntry;
            if (_bundlesShowLimits.TryGetValue(saleBundle, out savedLimitEntry)) {
                // A bundle without a daily limit, or one whose reset time has passed, loses its
                // counter and is shown; a counter at 0 or below hides it.
                if (saleBundle.dailyLimit < 1 || Utils.TimestampServer() > savedLimitEntry.limitResetTime) {
                    _bundlesShowLimits.Remove(saleBundle);
                } else if (savedLimitEntry.limit < 1) {
                    continue;
                }
            }
            activeBundles.Add(saleBundle);
        }
        
        return activeBundles;
    }
    /// <summary>
    /// With dailyLimit 3, the first call creates a counter of 3 and leaves 2; after three calls the
    /// bundle stays hidden until the reset time.
    /// </summary>
    public void ReduceBundleLimit(int saleBundle) {
        SaleBundles saleBundles = ContentMap.Instance.saleBundles.GetObjectByKey(saleBundle);
        if (saleBundles == null || saleBundles.dailyLimit < 1) return;

        SavedLimitEntry history = GetBundleLimit(saleBundles);
        history.limit--;
    }
    public void ExhaustBundleLimit(int saleBundle) {
        SaleBundles saleBundles = ContentMap.Instance.saleBundles.GetObjectByKey(saleBundle);
        if (saleBundles == null || saleBundles.dailyLimit < 1) return;

        SavedLimitEntry history = GetBundleLimit(saleBundles);
        // Setting -1 hides the bundle for the rest of its window, just as 0 would.
        history.limit = -1;
    }
    /// <summary>
    /// Creates the counter on first use, starting at the bundle's dailyLimit, with a reset time one
    /// day (86400 seconds) after the current server time.
    /// </summary>
    private SavedLimitEntry GetBundleLimit(SaleBundles saleBundle) {
        SavedLimitEntry result;
        if(!_bundlesShowLimits.TryGetValue(saleBundle, out result)) {
            result = new SavedLimitEntry {
                saleBundleTplId = saleBundle.id,
                limitResetTime = Utils.TimestampServer() + TimeSpan.FromDays(1.0).TotalSeconds,
                limit = saleBundle.dailyLimit
            };
            _bundlesShowLimits[saleBundle] = result;
        }
        return result;
    }

    public void Save() {
        SaveLimitData();
    }
    public void ResetAndSave() {
        _bundlesShowLimits.Clear();
        SaveLimitData();
    }

    /// <summary>
    /// Nothing is written without a logged-in user; with no counters, the entries array stays null.
    /// </summary>
    private void SaveLimitData() {
        if (UserStorage.Get.CurrentUser == null) {
            return;
        }
        SavedLimitCollection savedLimitCollection = new SavedLimitCollection {
            userId = UserStorage.Get.CurrentUser.id
        };
        if (_bundlesShowLimits.Count > 0) {
            savedLimitCollection.entries = new SavedLimitEntry[_bundlesShowLimits.Count];
            int index = 0;
            foreach (KeyValuePair<SaleBundles, SavedLimitEntry> bundlesShowLimit in _bundlesShowLimits) {
                savedLimitCollection.entries[index++] = bundlesShowLimit.Value;
            }
        }
        try {
            SharedSettings.Set(LimitSettingsKey, JsonUtility.ToJson(savedLimitCollection));
        } catch (Exception e) {
            Logs.Add("Error saving SaleBundlesController::SavedLimitCollection", LoggerLevel.ERROR);
            Logs.Add(e);
        }
    }
    private void LoadLimitData() {
        SavedLimitCollection savedLimitCollection = null;
        string json = SharedSettings.Get<string>(LimitSettingsKey);
        if (!string.IsNullOrEmpty(json)) {
            try {
                savedLimitCollection = JsonUtility.FromJson<SavedLimitCollection>(json);
            } catch (Exception e) {
                Logs.Add("Error parsing SaleBundlesController::SavedLimitCollection", LoggerLevel.ERROR);
                Logs.Add(e);
            }
        }
        if (savedLimitCollection != null) {
            // Saved data from another user is overwritten with the current in-memory counters
            // instead of being loaded.
            if (UserStorage.Get.CurrentUser != null && UserStorage.Get.CurrentUser.id != savedLimitCollection.userId) {
                Logs.Add("Conflicting userId in SaleBundlesController::SavedLimitCollection", LoggerLevel.WARNING);
                SaveLimitData();
            } else {
                // Loading replaces every counter; entries whose bundle is gone from content or no
                // longer has a daily limit are dropped.
                _bundlesShowLimits.Clear();
                if (savedLimitCollection.entries != null && savedLimitCollection.entries.Length > 0) {
                    for (int i = 0, count = savedLimitCollection.entries.Length; i < count; i++) {
                        SavedLimitEntry limit = savedLimitCollection.entries[i];
                        SaleBundles bundle = ContentMap.Instance.saleBundles.GetObjectByKey(limit.saleBundleTplId);
                        if (bundle == null || bundle.dailyLimit < 1) {
                            continue;
                        }
                        _bundlesShowLimits[bundle] = limit;
                    }
                }
            }
        }
    }
}
