/*
 * One row of the video list: it shows the video's title and channel, each trimmed to fit, and a
 * "new" badge whose visibility follows a notification-hub token for that video. Button clicks are
 * re-raised as VideoItemClick with the row itself, and selecting the row sets that token, which
 * hides the badge.
 */
using System;
using PrideRen.EventModel;
using UnityEngine;

public class VideoItem : MonoBehaviour
{
	[SerializeField]
	private UILabel _videoName;
	[SerializeField]
	private UILabel _videoChannel;
	[SerializeField]
	private UIBadgeWidget _videoNewBadge;
	[SerializeField]
	private UISprite _videoBackground;
	[SerializeField]
	private FastAndFuriousButton _videoButton;
	[SerializeField]
	private UIDragScrollView _dragScrollView;

	private INotificationHub _notificationHub;
	private IObservableElement<bool> _notificationToken;

	public event Action<VideoItem> VideoItemClick = delegate { };

	public PlayItem VideoData { get; private set; }

	public void Init(PlayItem videoData, UIScrollView scrollView, INotificationHub notificationHub)
	{
		VideoData = videoData;
		_notificationHub = notificationHub;
		
		_videoName.text = videoData.Title;
		_videoChannel.text = videoData.Channel;
		_videoNewBadge.alpha = 1;
		_videoNewBadge.Text = Lang.Text("window.common.new.label");
		TrimLabelToLimit(_videoName);
		TrimLabelToLimit(_videoChannel);

		// The token is subscribed and then read at once, so the badge shows the current state
		// before any change arrives.
		_notificationToken = _notificationHub.HasNotification(VideoData);
		_notificationToken.Subscribe(SetNewBadgeVisibitily);
		SetNewBadgeVisibitily(_notificationToken.Get());

		_videoButton.Click += OnVideoButtonClicked;
		_dragScrollView.scrollView = scrollView;
	}

	public void Click()
	{
		OnVideoButtonClicked();
	}

	/// <summary>
	/// CalculateOffsetToFit gives how many characters overflow; the method drops offset+5 of them,
	/// clamped to the text length, and appends "...". Example: a 40-character text with offset 3
	/// keeps 32 characters plus "...".
	/// </summary>
	public static void TrimLabelToLimit(UILabel label)
	{
		var text = label.text;
		// Loads this label's settings into NGUIText so the measurement uses its own font and size.
		label.UpdateNGUIText();
		var offset = NGUIText.CalculateOffsetToFit(text);
		
		if (offset > 0)
		{
			label.text = text.Substring(0, text.Length - Mathf.Clamp(offset + 5, 0, text.Length)) + "...";
		}
	}

	public void SetSelected(bool selected)
	{
		_videoBackground.alpha = selected ? 1f : 0f;

		if (selected)
		{
			_notificationHub.HasNotification(VideoData).Set(true);
		}
	}

	private void SetNewBadgeVisibitily(bool newState)
	{
		// A set token (true) hides the badge with alpha 0; false shows it.
		_videoNewBadge.alpha = newState ? 0f : 1f;
	}

	private void OnVideoButtonClicked()
	{
		VideoItemClick(this);
	}

	/// <summary>
	/// Detaches the click handler and the token subscription made in Init.
	/// </summary>
	private void OnDestroy()
	{
		_videoButton.Click -= OnVideoButtonClicked;
		_notificationToken.Unsubscribe(SetNewBadgeVisibitily);
	}
}
