/*
 * Delivers a list of play items through a callback, with no channel argument.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IVideoSource
{
    void GetVideoData(Action<List<PlayItem>> videoDataCallback);
}
