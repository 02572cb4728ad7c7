/*
 * Shows the current tutorial node's tip title, text and pictures on top of the widget it is
 * attached to, and offers a skip button when the tutorial settings allow skipping. OnShow builds
 * the entry cache, hides the content and subscribes to TutorialNodeConsumed; every consumed node
 * then refills the labels and starts an asset-list load for the tip pictures. When that load
 * succeeds, OnTutorialNodeConsumedSuccess places one cached entry per loaded picture and only then
 * reveals the picture area. The pending request is kept between nodes, so a new node can cancel
 * pictures it no longer needs.
 */
using System;
using System.Collections.Generic;
using PrideRen.EventModel;
using PrideRen.ResourceSystem;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using evbenia.UI;
using UnityEngine;

public class NTVTutorialTipWidget : AttachableWidget
{
	[Header("Content")]
	public UIWidget titleWrapper;
	public UILabel titleLabel;

	public UIWidget backWrapper;
	public UIButton backButton;
	public UILabel backLabel;

	public UIWidget textWrapper;
	public UILabel textLabel;

	public UIWidget tipWrapper;
	public NTVTutorialTipEntry tipPrefab;

	/// <summary>
	/// Pool of tip entries parented under tipWrapper; RetainAll is called before each rebuild, both
	/// when a node arrives and when its pictures finish loading, before entries are taken with Get.
	/// </summary>
	private PlainGameObjectCache<NTVTutorialTipEntry> _tipsCache;
	/// <summary>
	/// Last started picture load; kept so that the next consumed node can cancel whichever of its
	/// assets that node does not reuse.
	/// </summary>
	private AsyncRequestList<AsyncAsset<Texture2D>, Texture2D> _tipsRequest;

	public static void TryShow(UIWidget attachTo)
	{
		if (attachTo != null)
		{
			Attach<NTVTutorialTipWidget>(attachTo.gameObject);
		}
	}

	protected override void OnShow()
	{
		base.OnShow();
		_tipsCache = new PlainGameObjectCache<NTVTutorialTipEntry>(tipWrapper.gameObject, tipPrefab.gameObject);

		// The whole content stays hidden until the first node is consumed.
		UIHelpers.SetVisible(Wrapper, false);
		UIHelpers.SetVisible(backWrapper, ContentMap.Instance.tutorialSettings.Value.canSkip);

		backLabel.text = Lang.Text("hud.skipTutorial");
		EventDelegate.Set(backButton.onClick, () => TutorialController.Get.TrySkipTutorial());

		// Paired with the Unsubscribe in OnDestroy.
		GlobalEvents.GetEvent<TutorialNodeConsumed>().Subscribe(OnTutorialNodeConsumed);
	}

	private void OnDestroy()
	{
		GlobalEvents.GetEvent<TutorialNodeConsumed>().Unsubscribe(OnTutorialNodeConsumed);	
	}

	private void OnTutorialNodeConsumed(TutorialNodes tutorialNode)
	{
		UIHelpers.SetVisible(Wrapper, true);
		// The title is shown only when the node needs UI and has a non-empty title; the label text
		// is set either way.
		UIHelpers.SetVisible(titleWrapper, tutorialNode.needUI && !string.IsNullOrEmpty(tutorialNode.tipTitle));
		titleLabel.text = tutorialNode.tipTitle;
		
		UIHelpers.SetVisible(textWrapper, tutorialNode.needUI && !string.IsNullOrEmpty(tutorialNode.tipText));
		textLabel.text = tutorialNode.tipText;

		_tipsCache.RetainAll();
		var tips = tutorialNode.Tips;

		// backward compat for tipPics
		if(tips.Count == 0 && !string.IsNullOrEmpty(tutorialNode.tipPic))
			tips.Add(new TutorialNodeTips {tipPic = tutorialNode.tipPic});

		// Either every tip's picture name goes in, in tip order, or none do: one tip without a
		// picture logs an error and clears the list. Example: pictures [a, "", c] leave nextTips
		// empty, so no pictures are shown.
		var nextTips = new List<string>();
		for (int j = 0, jCount = tips.Count; j < jCount; j++)
		{
			var tip = tips[j];
			if (string.IsNullOrEmpty(tip.tipPic))
			{
				Logs.Add("All TutorialNodeTips must have pictures", LoggerLevel.ERROR);
				nextTips.Clear();
				break;
			}

			nextTips.Add(tip.tipPic);
		}

		if (_tipsRequest != null)
			_tipsRequest.Cancel(entry => !nextTips.Contains(entry.Asset));

		// Hidden until the load succeeds; with an empty list it stays hidden.
		UIHelpers.SetVisible(tipWrapper, false);
		if (nextTips.Count > 0)
		{
			_tipsRequest = RSHelper.GetAssetList<Texture2D>(gameObject, nextTips);
			_tipsRequest.AddStateChangedHandler(request =>
			{
				var resRequest = (AsyncRequestList<AsyncAsset<Texture2D>, Texture2D>) request;
				// Indices of the loaded textures line up with tips, because nextTips holds one
				// name per tip in the same order.
				OnTutorialNodeConsumedSuccess(resRequest.TypedData, tips);
			}, AsyncRequestFinishResult.Success);
			_tipsRequest.Start();
		}

	}

	private void OnTutorialNodeConsumedSuccess(IList<Texture2D> results, List<TutorialNodeTips> tips)
	{
		_tipsCache.RetainAll();
		// Entries with a null texture are skipped, but Order keeps the tip's index, so the
		// remaining entries keep their relative order.
		for (var i = 0; i < results.Count; i++)
		{
			var texture2D = results[i];
			var tutorialTip = tips[i];

			if (texture2D != null && tutorialTip != null)
			{
				var entry = _tipsCache.Get();
				entry.Order = i;
				entry.picture.mainTexture = texture2D;
				entry.PlayAnimation(tutorialTip.preset);
				entry.SetupAnchors(tutorialTip.alignment);
			}
		}
		
		UIHelpers.SetVisible(tipWrapper, true);
	}
}
