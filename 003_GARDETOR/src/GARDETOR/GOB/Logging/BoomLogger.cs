using PrideRen;
using PrideRen.LoggingModule;
using GARDETOR.GOB.Utility.Elmenex;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using ElmenexLoggerViewer = PrideRen.LoggingModule.ElmenexLoggingViewer.ElmenexLoggerViewer;
using ReadTask = PrideRen.LoggingModule.ElmenexLogging.ReadTask;
using UnityEngine;

namespace GARDETOR.GOB.Logging
{
    /// <summary>
    /// Routes log records to a rotating file, mirrors levels below ToUnityMaxLevel to the Unity
    /// console, and in editor or debug builds opens a viewer. Lower level values are more severe
    /// here.
    /// </summary>
    public class BoomLogger : PrideRen.LoggingModule.ILogger, IModule
    {
        private static BoomLogger instance = null;

        private Type selfType = typeof(BoomLogger);

        /// <summary>
        /// Levels below this value are also printed to the Unity console.
        /// </summary>
        private const int ToUnityMaxLevel = 400;

        /// <summary>
        /// File logger of this instance.
        /// </summary>
        private PrideRen.LoggingModule.ElmenexLogging.ElmenexLogger deLogger;

        public volatile int numberAutoactivateViewer = 1;
        public volatile int maxLevelAutoActivateViewer = 200;

        // Viewer
        private ElmenexLoggerViewer viewer;

        // Caches
        private StringBuilder stringBuilder = new StringBuilder();
        private readonly object unityLogLock = new object();

        // Buffers
        private byte[] writeBuffer;

        public BoomLogger()
        {
            // Set some defaults on this class
            this.viewer = null;

            // Create folder if it doesn't exist
            string logName = Application.isEditor ? "unity_logger" : "logger";
            string logFolder = Path.Combine(Main.BASE_PATH, "Logs");
            // CreateDirectory returns without error if the folder already exists, so repeated
            // starts are fine.
            Directory.CreateDirectory(logFolder);
            string logFile = Path.Combine(logFolder, logName + ".log");

            // Init PrideRen logger
            deLogger = new PrideRen.LoggingModule.ElmenexLogging.ElmenexLogger(
                logFile,
                3,
                300,
                600,
                100,
                100,
                true,
                new GoBRecordLineTransformer());

            // Setup a viewer
            if (Application.isEditor || GameManager.IS_DEBUG)
            {
                viewer = new PrideRen.LoggingModule.ElmenexLoggingViewer.ElmenexLoggerViewer(deLogger);
                PrideRen.ElmenexModule.Register(viewer);
            }

            // Restrict the logged levels in release build
            if (!GameManager.IS_DEBUG)
            {
                // Applied only outside debug builds, so debug builds keep whatever filter Logs
                // already has.
                Logs.LevelFilter = 800ul;
            }

            // Init reusable class members
            this.stringBuilder = new StringBuilder();
            this.writeBuffer = new byte[4096];
        }

        // System single instance
        public static BoomLogger GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Unity host of the <see cref="BoomLogger"/>
        /// </summary>
        public BoomLoggerHost Host { get; private set; }

        /// <summary>
        /// Setup the instance
        /// </summary>
        public bool Init()
        {
            // If Logs refuses this logger, no host is created and GetInstance stays unchanged.
            if (!Logs.InternalInit(this))
                return false;

            var host = new GameObject(typeof(BoomLoggerHost).Name);

            this.Host = host.AddComponent<BoomLoggerHost>();

            // Records the current thread for BoomLoggerHost.Start, which throws if Start runs on
            // another thread.
            this.Host.SetInitThread(Thread.CurrentThread.ManagedThreadId, this.GetType());

            // Setup instance
            instance = this;

            return true;
        }

        /// <summary>
        /// Disposing this instance
        /// </summary>
        public void Dispose()
        {
            // Dispose de-logger
            if (deLogger != null)
            {
                deLogger.Dispose();
                deLogger = null;
            }

            // Dispose of host
            if (this.Host != null)
            {
                GameObject.Destroy(this.Host.gameObject);
                this.Host = null;
            }

            // Only do self-cleanup if this logger was initialized as logger! If another logger
            // was to get initialized this instance will simply be dropped as it has not been
            // registered with anything.
            if (Logs.IsInitiated && Logs.GetLogger.GetType() == selfType)
            {
                Logs.Dispose();
            }

            // Clean up instances
            stringBuilder = null;
            writeBuffer = null;
            instance = null;
        }

        public bool Read(ReadTask callback, int depth = -1, bool zipped = true)
        {
            if (deLogger != null)
            {
                return deLogger.Read(callback, depth, zipped);
            }
            else
            {
                // After Dispose the file logger is null, so reads report false instead of
                // throwing.
                return false;
            }
        }

        public void Add(string title, object obj, LoggerLevel.Level loggerLevel, StackTrace stackTrace)
        {
            uint level = loggerLevel.Value;

            // Handle viewer, activated a limited number of times
            if (level < maxLevelAutoActivateViewer && numberAutoactivateViewer > 0)
            {
                // Decrement and test are separate steps, so two threads logging at once can both
                // pass the check and activate the viewer more than numberAutoactivateViewer times.
                numberAutoactivateViewer--;
                if (viewer != null && viewer.Host != null)
                {
                    ElmenexHelpers.SafeAction(() => viewer.Host.SetViewerActive(true), false);
                }
            }

            //Handle Unity logging
            if (level < ToUnityMaxLevel)
            {
                lock (unityLogLock)
                {
                    // Append to string builder to print in Unity only what we want, this is transparent to the de logger (we're not calling Add again)
                    stringBuilder.Append("[DE]: ");
                    stringBuilder.Append(title);
                    if (obj != null)
                    {
                        stringBuilder.AppendLine();
                        bool appendObjToString = true;

                        // Check if it's an IDebug
                        if (obj is IDebug iDebug)
                        {
                            // Convert object to debug lines
                            List<DebugLine> debugLines = iDebug.ToDebug(0);
                            if (debugLines != null)
                            {
                                // Write all debug lines
                                using (MemoryStream ms = new MemoryStream())
                                {
                                    int lineCount = debugLines.Count;
                                    for (int i = 0; i < lineCount; i++)
                                    {
                                        // writeBuffer is a shared 4096-byte scratch buffer reused
                                        // across calls.
                                        debugLines[i].Write(ms, writeBuffer);
                                    }

                                    // GetBuffer returns the whole backing array, which can be longer
                                    // than the data, so only ms.Length bytes are decoded.
                                    stringBuilder.Append(Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length));
                                }
                            }

                            // In any case don't use ToString() as it would yield gibberish
                            appendObjToString = false;
                        }
                        else if (obj is byte[])
                        {
                            // Convert to string in case bytes are directly provided
                            stringBuilder.Append(Encoding.UTF8.GetString((byte[])obj));

                            // Don't get the string from ToString()
                            appendObjToString = false;
                        }

                        if (appendObjToString)
                            stringBuilder.Append(obj.ToString());
                    }

                    // Print to console
                    if (level < LoggerLevel.WARNING.Value)
                    {
                        UnityEngine.Debug.LogError(stringBuilder);
                    }
                    else if (level < LoggerLevel.SYSTEM.Value)
                    {
                        UnityEngine.Debug.LogWarning(stringBuilder);
                    }
                    else
                    {
                        UnityEngine.Debug.Log(stringBuilder);
                    }

                    // Clear
                    stringBuilder.Length = 0;
                }
            }

            // Always log to file
            deLogger.Add(title, obj, loggerLevel, stackTrace);
        }
    }
}
