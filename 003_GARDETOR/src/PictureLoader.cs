using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads pictures from URLs on a MonoBehaviour's coroutines.
/// </summary>
public class PictureLoader
{
    private readonly MonoBehaviour _instance;

    public PictureLoader(MonoBehaviour instance)
    {
        _instance = instance;
    }

    /// <summary>
    /// A PNG or JPEG picture, sized width by height until its own size is read.
    /// </summary>
    public void LoadVideoPicture(int width, int height, string url, Action<Texture2D> successCallback, Action<Exception> failCallback)
    {
        _instance.StartCoroutine(Load(width, height, url, successCallback, failCallback));
    }

    private static IEnumerator Load(int width, int height, string url, Action<Texture2D> successCallback, Action<Exception> failCallback)
    {
        using (var request = new WWW(url))
        {
            yield return request;
            var picture = new Texture2D(width, height);
            if (string.IsNullOrEmpty(request.error) && picture.LoadImage(request.bytes))
            {
                successCallback(picture);
            }
            else
            {
                failCallback(new Exception("No picture at " + url + ": " + (request.error ?? "not an image")));
            }
        }
    }
}
