/*
 * A module whose Init creates a GameObject named after ElmenexLoggerViewerHost, adds that host
 * component, hands it the logger and always returns true. Dispose destroys that object and clears
 * Host, so a second Dispose, or one before Init, does nothing.
 */
using PrideRen.LoggingModule.ElmenexLogging;
using UnityEngine;

namespace PrideRen.LoggingModule.ElmenexLoggingViewer
{
    /// <summary>
    /// The in-game viewer of a file logger's records, shown by its host.
    /// </summary>
    public class ElmenexLoggerViewer : IModule
    {
        private readonly ElmenexLogger _logger;

        public ElmenexLoggerViewer(ElmenexLogger logger)
        {
            _logger = logger;
        }

        public ElmenexLoggerViewerHost Host { get; private set; }

        public bool Init()
        {
            Host = new GameObject(typeof(ElmenexLoggerViewerHost).Name).AddComponent<ElmenexLoggerViewerHost>();
            Host.Logger = _logger;
            return true;
        }

        public void Dispose()
        {
            if (Host != null)
            {
                Object.Destroy(Host.gameObject);
                Host = null;
            }
        }
    }
}
