using System.IO;
using evbenia.UI;
using PrideRen.EventModelUtils;
using PrideRen.LoggingModule.ElmenexLogging;
using PrideRen.Threading;
using PrideRen.Threading.Dispatching;
using UnityEngine;

/// <summary>
/// The game's start: the MonoBehaviour of the first scene. Awake sets the game's parts going in the
/// order they need each other.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static readonly bool IS_DEBUG = Debug.isDebugBuild;

    public static GameManager Get { get; private set; }

    private ElmenexLoggerForUnity _loggingModule;
    private IDispatcher _dispatcher;

    private void Awake()
    {
        Get = this;
        DontDestroyOnLoad(gameObject);

        string logFile = Path.Combine(Application.persistentDataPath, "Logs", "game.log");
        _loggingModule = new ElmenexLoggerForUnity(new ElmenexLogger(logFile, 3, 300, 600, 100, 100, true, null));
        _loggingModule.Init();
        Logs.Add("GameManager: logging started", LoggerLevel.SYSTEM);

        _dispatcher = Dispatcher.Current;
    }

    private void Update()
    {
        _dispatcher.Update();
        OneSceneOnlyEvent<MainUpdate>.GlobalPublish();
    }

    /// <summary>Shows the next stashed window, if any may show now.</summary>
    public void TryShowWindowsQueue()
    {
        WindowManager.Get.TryShowQueue();
    }

    private void OnDestroy()
    {
        Logs.Add("GameManager: shutting down", LoggerLevel.SYSTEM);
        _loggingModule?.Dispose();
        if (Get == this)
        {
            Get = null;
        }
    }
}
