/*
 * Show parameters for the daily quests window, built with an empty constructor.
 */
#pragma warning disable 0108
#pragma warning disable 1591

public partial class DailyQuestsWindowParams : evbenia.UI.BaseWindowShowParams {
    public DailyQuestsWindowParams() {
    }
}
