/*
 * Fetches a channel's play items and each item's picture through callbacks, and opens a chosen
 * item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Обработчик видео роликов
/// </summary>
public interface IVideoService
{
    void GetVideoData(string channelName, Action<List<PlayItem>> videoDataCallback);
    void GetVideoPicture(PlayItem playItem, Action<Texture2D> pictureCallback);
    void OpenVideo(PlayItem playItem);
}
