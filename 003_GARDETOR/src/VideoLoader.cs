/*
 * Adapts IVideoLoader to a PictureLoader, passing a play item's width, height and URL along with
 * both callbacks.
 */
using System;
using UnityEngine;

public class VideoLoader : IVideoLoader
{
	private PictureLoader _pictureLoader;

	public VideoLoader(MonoBehaviour instance)
	{
		_pictureLoader = new PictureLoader(instance);
	}

	public void LoadVideoPicture(PlayItem playItem, Action<Texture2D> successCallback, Action<Exception> failCallback)
	{
		_pictureLoader.LoadVideoPicture(playItem.Width, playItem.Heigth, playItem.Url, successCallback, failCallback);
	}
}
