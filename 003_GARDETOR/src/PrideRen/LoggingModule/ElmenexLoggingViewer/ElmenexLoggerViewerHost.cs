using System.Text;
using PrideRen.LoggingModule.ElmenexLogging;
using UnityEngine;

namespace PrideRen.LoggingModule.ElmenexLoggingViewer
{
    /// <summary>
    /// Unity host of the <see cref="ElmenexLoggerViewer"/>: while active it shows the current log file.
    /// </summary>
    public class ElmenexLoggerViewerHost : MonoBehaviour
    {
        internal ElmenexLogger Logger;

        public bool IsViewerActive { get; private set; }

        /// <summary>
        /// The log as it was when the viewer was last activated.
        /// </summary>
        public string Text { get; private set; }

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public void SetViewerActive(bool active)
        {
            IsViewerActive = active;
            if (active)
            {
                Logger.Read((ok, data) => Text = ok ? Encoding.UTF8.GetString(data) : null, 0, false);
            }
        }
    }
}
