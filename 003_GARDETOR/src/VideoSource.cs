/*
 * Supplies the play item feed from LazyContent to the callback, with no filtering.
 */
using System;
using System.Collections.Generic;

public class VideoSource : IVideoSource
{
	public void GetVideoData(Action<List<PlayItem>> videoDataCallback)
	{
		// loading video from all channels feed
		var playItemsFeed = LazyContent.Get.PlayItems;

		if (videoDataCallback != null)
		{
			videoDataCallback(playItemsFeed);
		}
	}
}
