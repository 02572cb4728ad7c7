/*
 * Delegate that reports a double progress value for an id, with a bool callback.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
