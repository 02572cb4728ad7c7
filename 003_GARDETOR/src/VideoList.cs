/*
 * Builds a scrolling list of VideoItem rows from play items under a vertical layout and tracks a
 * single selected row. UpdateVideoData detaches the old rows' click handlers, clears the list,
 * creates one row per play item and then aligns the layout. A click deselects the previous row,
 * raising VideoDataLoseFocus, before it selects the new one and raises VideoDataRetainFocus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VideoList : MonoBehaviour, IDisposable
{
	[SerializeField]
	private VideoItem _videoItem;
	[SerializeField]
	private UIScrollView _scrollView;
	[SerializeField]
	private NTVVerticalLayout _content;

	public event Action<VideoItem> VideoDataRetainFocus = delegate { };
	public event Action<VideoItem> VideoDataLoseFocus = delegate { };

	private VideoItem _lastSelected;
	private readonly List<VideoItem> _videoList = new List<VideoItem>();
	private INotificationHub _notificationHub;

	public void Init(INotificationHub notificationHub)
	{
		_notificationHub = notificationHub;
	}

	public void UpdateVideoData(List<PlayItem> videoData)
	{
		ReloadList(videoData);
		UpdateList();
	}

	private void UpdateList()
	{
		_content.Align();		
	}

	private void ReloadList(List<PlayItem> videoData)
	{
		UnloadData();
		_videoList.Clear();
		LoadData(videoData);
	}

	/// <summary>
	/// Indices outside 0..Count-1 are ignored.
	/// </summary>
	public void Click(int index)
	{
		if (index >= 0 && index < _videoList.Count)
		{
			_videoList[index].Click();
		}
	}

	private void OnVideoItemClicked(VideoItem videoItem)
	{
		// The first click raises only RetainFocus; clicking the same row again raises LoseFocus
		// and then RetainFocus on that same row.
		if (_lastSelected != null)
		{
			_lastSelected.SetSelected(false);
			VideoDataLoseFocus(_lastSelected);
		}

		_lastSelected = videoItem;
		videoItem.SetSelected(true);
		VideoDataRetainFocus(videoItem);
	}

	private VideoItem CreateVideoListItem()
	{
		VideoItem videoItem = Instantiate(_videoItem);
		return videoItem;
	}

	private void RecycleVideoItem(VideoItem item)
	{
	}

	private void LoadData(List<PlayItem> videoData)
	{
		for (var i = 0; i < videoData.Count; i++)
		{
			var playItem = videoData[i];
			var videoItem = CreateVideoListItem();
			// Position is zeroed and scale reset after parenting; the real placement comes from
			// Align in UpdateList.
			videoItem.transform.SetParent(_content.transform);
			videoItem.transform.localPosition = Vector3.zero;
			videoItem.transform.localScale = Vector3.one;
			videoItem.Init(playItem, _scrollView, _notificationHub);
			videoItem.VideoItemClick += OnVideoItemClicked;
			_videoList.Add(videoItem);
		}
	}

	/// <summary>
	/// Only detaches each row's click handler; Dispose does just this as well.
	/// </summary>
	private void UnloadData()
	{
		foreach (var item in _videoList)
		{
			item.VideoItemClick -= OnVideoItemClicked;
			RecycleVideoItem(item);
		}
	}

	public void Dispose()
	{
		UnloadData();
	}
}
