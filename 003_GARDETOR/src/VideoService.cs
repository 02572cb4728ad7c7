/*
 * Connects a video source, a picture loader and a YouTube service behind IVideoService.
 * GetVideoData filters the source's play items by channel, GetVideoPicture forwards picture loads
 * through the loader, and OpenVideo plays a video in the standalone player or, when no service was
 * given, in the browser.
 */
using System;
using System.Collections.Generic;
using TalriTec.Youtube;
using UnityEngine;

public class VideoService : IVideoService
{
	private IVideoSource _videoSource;
	private IVideoLoader _videoLoader;
	private YouTubeService _youtubeService;
	private Action<Texture2D> _pictureCallback;

	public VideoService(IVideoSource videoSource, IVideoLoader videoLoader, YouTubeService youtubeService)
	{
		_videoSource = videoSource;
		_videoLoader = videoLoader;
		_youtubeService = youtubeService;
	}

	public void GetVideoData(string channelName, Action<List<PlayItem>> videoDataCallback)
	{
		var videoDataByChannel = new List<PlayItem>();

		_videoSource.GetVideoData(videoDatas =>
		{
			foreach (var videoData in videoDatas)
			{
				// A null or empty channelName keeps every item; any other value keeps only exact
				// channel matches.
				if (videoData.Channel == channelName || string.IsNullOrEmpty(channelName))
				{
					videoDataByChannel.Add(videoData);
				}
			}
			
			if (videoDataCallback != null)
			{
				videoDataCallback(videoDataByChannel);
			}
		});
	}

	public void GetVideoPicture(PlayItem playItem, Action<Texture2D> pictureCallback)
	{
		// A single callback field: a new call replaces the stored one, so a success from any
		// pending load goes to the most recently stored callback.
		_pictureCallback = pictureCallback;
		_videoLoader.LoadVideoPicture(playItem, OnPictureSuccess, OnPictureFail);
	}

	/// <summary>
	/// A failed load is only logged and the picture callback is not invoked.
	/// </summary>
	private void OnPictureFail(Exception e)
	{
		Logs.Add(e);
	}

	private void OnPictureSuccess(Texture2D videoPicture)
	{
		if (_pictureCallback != null)
		{
			_pictureCallback(videoPicture);
		}
	}

	public void OpenVideo(PlayItem playItem)
	{
		if (_youtubeService != null)
		{
			_youtubeService.StandalonePlayer.ShowVideo(playItem.VideoId);
		}
		else
		{
			OpenYouTubeVideoInBrowser(playItem);
		}
	}

	private void OpenYouTubeVideoInBrowser(PlayItem playItem)
	{
		// Builds an embed URL with autoplay enabled from the video id.
		var url = string.Format("https://www.youtube.com/embed/{0}?autoplay=1", playItem.VideoId);
		
		Application.OpenURL(url);
	}
}
