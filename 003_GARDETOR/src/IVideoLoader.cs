/*
 * Loads a play item's picture as a Texture2D, passing either the texture or an Exception to a
 * callback.
 */
using System;
using UnityEngine;

public interface IVideoLoader
{
    void LoadVideoPicture(PlayItem playItem, Action<Texture2D> successCallback, Action<Exception> failCallback);
}
