/*
 * Drives the logger cheat through the cheat panel UI, then checks the logger behaviour that the
 * chosen level controls. The test opens the panel, clicks a button found by its child name, and
 * submits a new value in the input panel. It steps the engine once so the panel can close, then
 * logs below and above the chosen level to see whether the viewer opens.
 */
using Cheats;
using evbenia.UI;
using GARDETOR.GOB.Logging;
using PrideRen.LoggingModule.ElmenexLoggingViewer;
using UnityEngine;
using Xunit;

public class CheatTests
{
    public CheatTests()
    {
        // xUnit builds a new instance for every test, so this reset runs before each one and no
        // engine state carries over between tests.
        Engine.Reset();
    }

    [Fact]
    public void LoggerCheatSetsTheLevelThatOpensTheViewer()
    {
        using (new StartedGame())
        {
            CheatPanel.Show(LoggerViewerCheats.Create());
            var panel = (CheatPanel)WindowManager.Get.GetFirstShownWindowOfType(CheatPanel.windowType);
            // Find looks the child up by name, and that name matches the label text checked next.
            var button = panel.grid.transform.Find("Max Level autoactivate viewer");
            Assert.Equal("Max Level autoactivate viewer", button.GetComponentInChildren<UILabel>().text);
            button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            var input = panel.GetComponentInChildren<CheatInputPanel>().input;
            // 200 is the value the input shows before any edit; the test replaces it with 450.
            Assert.Equal("200", input.value);
            input.value = "450";
            input.Submit();
            // The panel closes only after a step, so the assertion that it is gone has to follow
            // Engine.Step.
            Engine.Step();
            Assert.False(WindowManager.Get.HasWindow(CheatPanel.windowType));

            BoomLogger logger = BoomLogger.GetInstance();
            var viewer = Object.FindObjectOfType<ElmenexLoggerViewerHost>();
            // The viewer is forced closed and the counter is set to one, so the two logs below
            // alone decide whether it opens.
            viewer.SetViewerActive(false);
            logger.numberAutoactivateViewer = 1;
            Logs.Add("below the cheat's level", LoggerLevel.UNITY_LOG);
            Assert.False(viewer.IsViewerActive);
            Logs.Add("above the cheat's level", LoggerLevel.INFO);
            // The test expects 450 to sit above UNITY_LOG and not above INFO: only the INFO log
            // opens the viewer, the earlier log still shows in its text, and the counter drops
            // from one to zero.
            Assert.True(viewer.IsViewerActive);
            Assert.Contains("[UNITY_LOG] below the cheat's level", viewer.Text);
            Assert.Equal(0, logger.numberAutoactivateViewer);
        }
    }
}
