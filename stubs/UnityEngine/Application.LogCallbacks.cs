// Stand-in for the Unity engine's Application: an engine reset ends the run, so the log callbacks
// that the run's objects added go with it.
namespace UnityEngine
{
    public static partial class Application
    {
        internal static void ClearLogCallbacks()
        {
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
        }
    }
}
