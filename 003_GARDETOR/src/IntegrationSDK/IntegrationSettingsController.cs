using UnityEngine;

namespace IntegrationSDK
{
    /// <summary>
    /// Analytics state kept across launches: how many launches came before this one, and the next
    /// battle tutorial step to report.
    /// </summary>
    public class IntegrationSettingsController
    {
        private const string CounterStartKey = "IntegrationCounterStart";
        private const string TutorialStepKey = "IntegrationTutorialStep";

        private static IntegrationSettingsController _instance;

        public static IntegrationSettingsController Get
        {
            get { return _instance ?? (_instance = new IntegrationSettingsController()); }
        }

        /// <summary>
        /// Counts this launch; CounterStart keeps the count from before it for the whole session.
        /// </summary>
        private IntegrationSettingsController()
        {
            CounterStart = PlayerPrefs.GetInt(CounterStartKey, 0);
            PlayerPrefs.SetInt(CounterStartKey, CounterStart + 1);
            PlayerPrefs.Save();
        }

        public int CounterStart { get; private set; }

        public int TutorialStep
        {
            get { return PlayerPrefs.GetInt(TutorialStepKey, 0); }
            set
            {
                PlayerPrefs.SetInt(TutorialStepKey, value);
                PlayerPrefs.Save();
            }
        }
    }
}
