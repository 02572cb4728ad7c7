using System;

/// <summary>
/// The video hub's view: fills the list with the service's videos, shows the one in focus (with its
/// picture) in the main preview, and opens the preview's video when clicked.
/// </summary>
public class VideoView : IVideoView, IDisposable
{
    private readonly IVideoService _videoService;
    private readonly VideoList _videoList;
    private readonly VideoMain _videoMain;

    public VideoView(IVideoService videoService, VideoList videoList, VideoMain videoMain, INotificationHub notificationHub)
    {
        _videoService = videoService;
        _videoList = videoList;
        _videoMain = videoMain;
        _videoList.VideoDataRetainFocus += OnVideoFocused;
        _videoMain.VideoDataClick += OnVideoClicked;
    }

    /// <summary>
    /// Shows the channel's videos (all of them for none) and focuses the first.
    /// </summary>
    public void UpdateVideoData(string channelName = null)
    {
        _videoService.GetVideoData(channelName, videos =>
        {
            _videoList.UpdateVideoData(videos);
            _videoList.Click(0);
        });
    }

    private void OnVideoFocused(VideoItem videoItem)
    {
        PlayItem video = videoItem.VideoData;
        _videoService.GetVideoPicture(video, picture => _videoMain.UpdateVideoData(video, picture));
    }

    private void OnVideoClicked(PlayItem video)
    {
        _videoService.OpenVideo(video);
        PrideRen.EventModel.GlobalEvents.GetEvent<VideoHubWatchedEvent>().Publish(video.VideoId);
    }

    public void Dispose()
    {
        _videoList.VideoDataRetainFocus -= OnVideoFocused;
        _videoMain.VideoDataClick -= OnVideoClicked;
        _videoList.Dispose();
    }
}
