// Stand-in for the Unity engine's Application.OpenURL: there is no browser, so the URL is logged and
// kept for the host as Engine.OpenedUrl.
namespace UnityEngine
{
    public static partial class Application
    {
        public static void OpenURL(string url)
        {
            Engine.OpenedUrl = url;
            Debug.Log("OpenURL: " + url);
        }
    }

    public static partial class Engine
    {
        /// <summary>The URL the game last asked to open.</summary>
        public static string OpenedUrl { get; internal set; }
    }
}
