/*
 * Declares an internal delegate that passes an id, a progress value and a boolean callback.
 */
namespace GooglePlayGames
{
    using System;

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
