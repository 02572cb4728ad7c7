/*
 * Checks window behaviour on an engine with only GameManager. Tests show windows through their
 * static helpers, find children by transform path, click by sending OnClick, and follow
 * WindowManager's top window as dialogs open and close. The constructor gives each test its own
 * data path and runs one frame before any window is shown. The last test covers Lang lookups,
 * formatting and number printing.
 */
using System;
using System.IO;
using evbenia.UI;
using GARDETOR.GOB.UI.Event;
using UnityEngine;
using Xunit;

public class WindowTests
{
    public WindowTests()
    {
        Engine.Reset();
        // A fresh folder per test keeps files written under DataPath from carrying over.
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "WindowTests", Guid.NewGuid().ToString("N"));
        new GameObject("GameManager").AddComponent<GameManager>();
        // One frame lets GameManager run its start-up before any window is shown.
        Engine.Step();
    }

    private static T Child<T>(BaseWindow window, string path)
    {
        return window.transform.Find(path).GetComponent<T>();
    }

    private static void Click(Component button)
    {
        // DontRequireReceiver stops Unity from logging an error when nothing on the object handles
        // OnClick.
        button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    private static int TopType
    {
        get { return WindowManager.Get.TopWindow.Settings.WindowType; }
    }

    [Fact]
    public void BattleBonusWindowShowsItsTextsAndItsExitButtonClosesIt()
    {
        EventBattleBonusWindow.Show();

        var window = WindowManager.Get.GetFirstShownWindowOfType(EventBattleBonusWindow.windowType);
        Assert.Equal("Thank you!", Child<UILabel>(window, "_mainTitle").text);
        Assert.Equal("Your battle bonus is active", Child<UILabel>(window, "_subTitle").text);
        Assert.Equal("Thanks!", Child<FastAndFuriousButton>(window, "_mainButton").Title);
        // The instantiated bonus view must sit at the origin of its parent.
        Assert.Equal(Vector3.zero, window.transform.Find("_battleBonusParent/EventBattleBonusView(Clone)").localPosition);

        Click(Child<FastAndFuriousButton>(window, "_exitButton"));
        // Closing takes effect on the next frame; after it, the destroyed window compares equal to
        // null.
        Engine.Step();

        Assert.False(WindowManager.Get.HasWindow(EventBattleBonusWindow.windowType));
        Assert.True(window == null);
    }

    [Fact]
    public void DialogOnTopAnswersItsButtonsAndEscapeThenGivesTheTopBack()
    {
        EventBattleBonusWindow.Show();
        int okCount = 0;
        bool cancelled = false;
        // Two-button dialog over the bonus window; Cancel runs its callback and hands the top back
        // to the bonus window at once.
        BasicInfoWindow.ShowTwo("Title", "Text", "Yes", () => okCount++, "No", () => cancelled = true, true, true);
        var dialog = WindowManager.Get.TopWindow.Window;
        Assert.Equal("No", Child<UILabel>(dialog, "CancelLabel").text);

        Click(Child<UIButton>(dialog, "CancelButton"));
        Assert.True(cancelled);
        Assert.Equal(EventBattleBonusWindow.windowType, TopType);

        bool hidden = false;
        // After OK the dialog still stays on top. Escape plus a frame then hides it and runs the
        // hidden callback, and okCount ends at 1 from this single OK click.
        BasicInfoWindow.ShowOne("Title", "Text", "OK", () => okCount++, false, true, () => hidden = true);
        dialog = WindowManager.Get.TopWindow.Window;
        Assert.False(dialog.transform.Find("CancelButton").gameObject.activeSelf);
        Click(Child<UIButton>(dialog, "OkButton"));
        Assert.Equal(BasicInfoWindow.windowType, TopType);

        Engine.PressKey(KeyCode.Escape);
        Engine.Step();

        Assert.Equal(1, okCount);
        Assert.True(hidden);
        Assert.Equal(EventBattleBonusWindow.windowType, TopType);
    }

    [Fact]
    public void HidingOtherTypesKeepsOnlyThatType()
    {
        BasicInfoWindow.ShowServerError("Bad name");
        EventBattleBonusWindow.Show();
        Assert.Equal("Something went wrong. Please try again.", Child<UILabel>(WindowManager.Get.GetFirstShownWindowOfType(BasicInfoWindow.windowType), "TitleLabel").text);

        WindowManager.Get.HideWindowsOfOtherTypes(EventBattleBonusWindow.windowType);

        Assert.False(WindowManager.Get.HasWindow(BasicInfoWindow.windowType));
        Assert.True(WindowManager.Get.WindowOfTypeIsOpen(EventBattleBonusWindow.windowType));
    }

    [Fact]
    public void LangReadsTheStringsFileAndFallsBackForMissingKeys()
    {
        Assert.Equal("Quests", Lang.Text("window.lobby.btn.quests"));
        // 93665.9 seconds is 26 h 1 min 5 s, since 26 × 3600 + 65 = 93665, with the fraction
        // dropped; passing true splits out days, giving "1d 02:01:05".
        Assert.Equal("New quest in 26:01:05", Lang.Format("window.daily_quests.countdown", Utils.TimeToString(93665.9)));
        Assert.Equal("1d 02:01:05", Utils.TimeToString(93665, true));
        // A missing key returns the key itself, unless a fallback is passed as the last argument.
        Assert.Equal("no.such.key", Lang.Text("no.such.key"));
        Assert.Equal("00ff00", Lang.Text("no.such.color", false, false, "00ff00"));
        // Thousands are grouped with spaces.
        Assert.Equal("1 234 567", Lang.PrettifyNumber(1234567));
    }
}
