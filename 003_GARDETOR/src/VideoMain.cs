/*
 * Main panel for the selected video: title, channel, picture and a "new" badge tied to the video's
 * notification token. UpdateVideoData moves the badge subscription to the new video, destroys the
 * texture it showed before and shows the new picture. Clicking sets the token, which hides the
 * badge, and raises VideoDataClick with the current video.
 */
using System;
using PrideRen.EventModel;
using UnityEngine;

public class VideoMain : MonoBehaviour
{
	[SerializeField]
	private UILabel _videoName;
	[SerializeField]
	private UILabel _videoChannel;
	[SerializeField]
	private UITexture _videoPicture;
	[SerializeField]
	private FastAndFuriousButton _videoButton;
	[SerializeField]
	private UIAnimationController _animator;
	[SerializeField]
	private UIBadgeWidget _videoNewBadge;

	public event Action<PlayItem> VideoDataClick = delegate { };
	
	private PlayItem _videoData;
	private INotificationHub _notificationHub;
	private IObservableElement<bool> _notificationToken;

	private void Start()
	{
		_animator.PlayState(UIAnimationState.UIAnimationStates.OnElementShow);
	}

	public void Init(INotificationHub notificationHub)
	{
		_notificationHub = notificationHub;
	}

	public void UpdateVideoData(PlayItem videoData, Texture2D videoPicture)
	{
		_videoData = videoData;
		
		_videoName.text = videoData.Title;
		_videoChannel.text = videoData.Channel;

		VideoItem.TrimLabelToLimit(_videoName);
		VideoItem.TrimLabelToLimit(_videoChannel);

		_videoNewBadge.alpha = 1;
		_videoNewBadge.Text = Lang.Text("window.common.new.label");

		// Drops the previous video's subscription, so the badge no longer follows that video's
		// token.
		if (_notificationToken != null)
		{
			_notificationToken.Unsubscribe(SetNewBadgeVisibitily);
		}

		_notificationToken = _notificationHub.HasNotification(videoData);
		_notificationToken.Subscribe(SetNewBadgeVisibitily);
		SetNewBadgeVisibitily(_notificationToken.Get());

		// The panel destroys the texture it showed before replacing it, and again in OnDestroy, so
		// each passed picture ends up owned by this panel.
		if (_videoPicture.mainTexture != null)
		{
			Destroy(_videoPicture.mainTexture);
		}

		_videoPicture.mainTexture = videoPicture;
		// Assigned with = rather than +=, so repeated updates keep a single handler.
		_videoButton.Click = OnVideoButtonClicked;
	}

	private void SetNewBadgeVisibitily(bool newState)
	{
		_videoNewBadge.alpha = newState ? 0f : 1f;
	}

	private void OnVideoButtonClicked()
	{
		// Setting the token hides the badge through the subscription made in UpdateVideoData.
		var badgeToken = _notificationHub.HasNotification(_videoData);
		badgeToken.Set(true);

		VideoDataClick(_videoData);
	}

	private void OnDestroy()
	{
		_videoButton.Click = null;

		if (_videoPicture.mainTexture != null)
		{
			Destroy(_videoPicture.mainTexture);
		}

		if (_notificationToken != null)
		{
			_notificationToken.Unsubscribe(SetNewBadgeVisibitily);
		}
	}
}
