/*
 * Checks the tutorial tip widget end to end. A started game is set up, and a tip picture bundle
 * plus manifest are written under the data path and loaded through the resource system. Publishing
 * a TutorialNodeConsumed node then makes the widget fill its title, text and pictures, and frames
 * run until the tip wrapper turns active. The two tests differ in how the node names its picture:
 * by the tipPics list or by the single tipPic field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GARDETOR.ResourceSystem.DefaultImplementations;
using GARDETOR.ResourceSystem.Models;
using PrideRen.EventModel;
using UnityEngine;
using Xunit;

public class TutorialTipTests
{
    public TutorialTipTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// The bundle "tips" with the picture tip_move, and its manifest, as files for the storage.
    /// </summary>
    private static void ServeTipPicture()
    {
        // Writes the bundle and manifest as files, then initialises RSHelper with a cache folder
        // and the bundle folder's file URI as base.
        string folder = Path.Combine(Engine.DataPath, "bundles");
        byte[] bundle = Bundles.Zip("tips", "tip_move.png", ResourceSystemTests.StarPng);
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, "tips"), bundle);
        var manifest = new AssetBundleManifest();
        // Size is the real bundle length, and AssetInfos ties tip_move to "tips", the same name
        // Bundles.Zip wrote into the archive.
        manifest.BundleInfos.Add("tips", new BundleInfo { Name = "tips", Ux = 1, Size = bundle.Length, AssetInfos = { "tip_move" } });
        manifest.AssetInfos.Add("tip_move", new AssetInfo { Name = "tip_move", GameAssetTypeTag = "tip" });
        File.WriteAllBytes(Path.Combine(folder, "manifest"), new CustomManifestSerializer().Serialize(manifest));
        PrideRen.ResourceSystem.RSHelper.Init(Path.Combine(Engine.DataPath, "FileCache"), new Uri(folder).AbsoluteUri);
        var loaded = PrideRen.ResourceSystem.RSHelper.LoadManifest(new Uri(Path.Combine(folder, "manifest")).AbsoluteUri);
        // The manifest must be loaded before the widget asks for tip_move.
        StartedGame.RunUntil(() => loaded.Finished);
    }

    /// <summary>The tip widget on a HUD, with the tip picture served.</summary>
    private static NTVTutorialTipWidget ShownTip()
    {
        ServeTipPicture();
        var hud = new GameObject("hud").AddComponent<UIWidget>();
        NTVTutorialTipWidget.TryShow(hud);
        return hud.GetComponentInChildren<NTVTutorialTipWidget>();
    }

    [Fact]
    public void TipShowsTheNodeWithItsPicturesAndItsButtonSkipsTheTutorial()
    {
        using (new StartedGame())
        {
            var tip = ShownTip();
            // Until a node is consumed, the widget's wrapper stays hidden.
            Assert.False(tip.Wrapper.gameObject.activeSelf);

            var node = new GARDETOR.GOB.TutorialNodes { needUI = true, tipTitle = "Move", tipText = "Use the left stick", tipPics = new List<int> { 1 } };
            GlobalEvents.GetEvent<TutorialNodeConsumed>().Publish(node);
            StartedGame.RunUntil(() => tip.tipWrapper.gameObject.activeSelf);

            var entry = tip.tipWrapper.GetComponentInChildren<NTVTutorialTipEntry>();
            Assert.Equal(("Move", "Use the left stick", "Skip tutorial"), (tip.titleLabel.text, tip.textLabel.text, tip.backLabel.text));
            // A width of 32 is the served picture's, so the texture really came through the
            // bundle.
            Assert.Equal((32, 0.5f), (entry.picture.mainTexture.width, entry.picture.leftAnchor.relative));
            Assert.True(tip.Wrapper.gameObject.activeSelf && tip.backWrapper.gameObject.activeSelf);

            // The back button, labelled "Skip tutorial", marks the tutorial skipped in
            // TutorialController.
            tip.backButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Assert.True(TutorialController.Get.IsSkipped);
        }
    }

    [Fact]
    public void ANodeWithOnlyTheOldTipPicShowsThatPicture()
    {
        using (new StartedGame())
        {
            var tip = ShownTip();

            // Only the single tipPic is set, with no tipPics list, and the picture must still
            // show.
            GlobalEvents.GetEvent<TutorialNodeConsumed>().Publish(new GARDETOR.GOB.TutorialNodes { needUI = true, tipPic = "tip_move" });
            StartedGame.RunUntil(() => tip.tipWrapper.gameObject.activeSelf);
            Assert.Equal(32, tip.tipWrapper.GetComponentInChildren<NTVTutorialTipEntry>().picture.mainTexture.width);
        }
    }
}
