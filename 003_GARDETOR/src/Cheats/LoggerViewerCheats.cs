/*
 * Builds a "LoggerViewer" cheat list whose two entries each open a text input prefilled with one
 * integer field of the BoomLogger singleton, or "0" without one, and write the parsed entry back
 * before closing.
 */
using GARDETOR.GOB.Logging;

namespace Cheats
{
    public static class LoggerViewerCheats
    {
        public static ICheat Create()
        {
            return new CheatList("LoggerViewer", CreateLobbyCheatList());
        }
        private static CheatListBuilder CreateLobbyCheatList()
        {
            SimpleCheatListBuilder cheatList = new SimpleCheatListBuilder();
            // Fetched once when the list is built, so both delegates capture this same reference.
            BoomLogger instance = BoomLogger.GetInstance();
            cheatList.AddCheat(new Cheat("Max Level autoactivate viewer", delegate (CheatPanel panel)
            {
                panel.ShowWidget<CheatInputPanel>().ShowInputWidget(delegate (string val)
                {
                    // Without a logger the input is ignored and the panel stays open.
                    if (instance == null) return;
                    // Unparsable text makes TryParse store 0, so "abc" resets the field.
                    int.TryParse(val, out instance.maxLevelAutoActivateViewer);
                    panel.OnClose();
                }, (instance == null) ? "0" : instance.maxLevelAutoActivateViewer.ToString());
            }));
            cheatList.AddCheat(new Cheat("Number autoactivate viewer", delegate (CheatPanel panel)
            {
                panel.ShowWidget<CheatInputPanel>().ShowInputWidget(delegate (string val)
                {
                    if (instance == null) return;
                    int.TryParse(val, out instance.numberAutoactivateViewer);
                    panel.OnClose();
                }, (instance == null) ? "0" : instance.numberAutoactivateViewer.ToString());
            }));
            return cheatList;
        }

    }
}
