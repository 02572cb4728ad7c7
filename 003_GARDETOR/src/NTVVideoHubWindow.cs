/*
 * Shows a video hub window with a list of videos, a main panel for the selected one and a join
 * button, but only when a content condition allows it. Init builds the chain source → loader →
 * service, then hands that service, together with the list, the main panel and the shared
 * notification hub, to a VideoView that loads the data. It also localizes the labels, anchors the
 * beta badge to the main title and publishes VideoHubOpenEvent. OnHide disposes the view, detaches
 * the button and flushes the notification hub.
 */
using PrideRen.EventModel;
using GameContent.Scripts.controllers.uinotifications;
using evbenia.UI;
using UnityEngine;

public class NTVVideoHubWindowParams : BaseWindowShowParams
{
	public NTVVideoHubWindowParams()
	{
	}
}

public class NTVVideoHubWindow : BaseWindow
{
	[SerializeField]
	private VideoList _videoList;
	[SerializeField]
	private VideoMain _videoMain;
	[SerializeField]
	private FastAndFuriousButton _videoButton;
	[SerializeField]
	private UILabel _videoMainTitle;
	[SerializeField]
	private UILabel _videoListTitle;
	[SerializeField]
	private UILabel _videoCommentTitle;
	[SerializeField]
	private UIBadgeWidget _betaBadge;

	private INotificationHub _notificationHub;
	private VideoView _videoView;

	public static int windowType = windowTypesHash.GetHash("NTVVideoHubWindow");
	public override int type
	{
		get { return windowType; }
	}

	/// <summary>
	/// Used as a guard by Show, which logs an error and opens nothing when the condition fails.
	/// </summary>
	public static bool CanShow()
	{
		return ElmenexHelpers.IsConditionValid(ContentMap.Instance.settings.Value.videohubEnabledCondition);
	}

	public static void Show()
	{
		if (!CanShow())
		{
			Logs.Add("Unable to show 'NTVVideoHubWindow'", LoggerLevel.ERROR);
			return;
		}

		var windowParams = new NTVVideoHubWindowParams();
		Create(windowType).Show(windowParams);
	}

	private void Init(NTVVideoHubWindowParams windowParameters)
	{
		// The same hub goes to the list, the main panel and the view, so all of them share one set
		// of "new" badge states.
		_notificationHub = UINotificationController.Get().NotificationHub;
		IVideoSource videoSource = new VideoSource();
		IVideoLoader videoLoader = new VideoLoader(this);
		TalriTec.Youtube.YouTubeService youtubeService = new TalriTec.Youtube.YouTubeService("YOUR_YOUTUBE_API_KEY");
		IVideoService videoService = new VideoService(videoSource, videoLoader, youtubeService);

		_videoList.Init(_notificationHub);
		_videoMain.Init(_notificationHub);
		_videoView = new VideoView(videoService, _videoList, _videoMain, _notificationHub);
		_videoView.UpdateVideoData();
		_videoButton.Click += OnVideoButtonClicked;

		InitLocalization();

		// The title text is processed after InitLocalization has set it, so the badge anchored to
		// all four sides of the title follows the localized label.
		_videoMainTitle.ProcessText();
		_betaBadge.bottomAnchor.rect = _videoMainTitle;
		_betaBadge.topAnchor.rect = _videoMainTitle;
		_betaBadge.leftAnchor.rect = _videoMainTitle;
		_betaBadge.rightAnchor.rect = _videoMainTitle;
		_betaBadge.UpdateAnchors();
		GlobalEvents.GetEvent<VideoHubOpenEvent>().Publish();
	}

	private void InitLocalization()
	{
		_videoMainTitle.text = Lang.Text("window.videohub.videomain.label");
		_videoListTitle.text = Lang.Text("window.videohub.videolist.label");
		_videoCommentTitle.text = Lang.Text("window.videohub.videocomment.label");
		_videoButton.Title = Lang.Text("window.videohub.videobutton.label");
		_betaBadge.Text = Lang.Text("window.videohub.videobeta.label");
	}

	private void OnVideoButtonClicked()
	{
		// Opens the join link from content settings through the platform URL handler.
		var link = ContentMap.Instance.settings.Value.videoHubJoinLink;
		Application.OpenURL(link);
	}


	protected override void OnShow()
	{
		base.OnShow();

		var windowParameters = (NTVVideoHubWindowParams)BoundQueueItem.UserData;
		Init(windowParameters);
	}

	protected override void OnHide(bool skipAnimation)
	{
		// The base always receives false, whatever skipAnimation holds.
		base.OnHide(false);

		_videoView.Dispose();
		_videoButton.Click -= OnVideoButtonClicked;
		_notificationHub.Flush();
	}
}
