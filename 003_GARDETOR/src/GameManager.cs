using System.IO;
using PrideRen.EventModelUtils;
using PrideRen.LoggingModule.ElmenexLogging;
using PrideRen.Threading;
using PrideRen.Threading.Dispatching;
using PrideRen.ResourceSystem;
using PrideRen.Utils;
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
        GARDETOR.GOB.Codegen.ValueObjectSerializer.Refresh();

        var settings = CommandLineCustomArgsReader.GetCustomArguments();
        string cacheFolder, bundlesUrl, manifestUrl;
        settings.TryGetValue("bundlesUrl", out bundlesUrl);
        RSHelper.Init(settings.TryGetValue("cacheFolder", out cacheFolder) ? cacheFolder : Path.Combine(Application.persistentDataPath, "FileCache"), bundlesUrl ?? string.Empty);
        if (settings.TryGetValue("manifestUrl", out manifestUrl))
        {
            RSHelper.LoadManifest(manifestUrl);
        }
    }

    private void Update()
    {
        _dispatcher.Update();
        OneSceneOnlyEvent<MainUpdate>.GlobalPublish();
    }

    private void OnApplicationQuit()
    {
        RSHelper.Shutdown();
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
