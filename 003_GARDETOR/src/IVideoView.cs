/// <summary>
/// Refreshes the shown video data for the named channel.
/// </summary>
public interface IVideoView
{
    void UpdateVideoData(string channelName);
}
