using System;
using PluginManager.ECORE;

namespace TorvoTra
{
    /// <summary>
    /// The running session: when it started, its settings, and its end.
    /// </summary>
    static class AppSession
    {
        public static DateTime StartTime { get; private set; }

        public static ESettings Drm => DalteviaMain.Settings;

        public static bool OddActive => DalteviaMain.Settings.ODDActive;

        public static void RecordStartTime() => StartTime = DateTime.Now;

        /// <summary>
        /// Saves the settings, releases the keys, stops the engine and shuts the program down.
        /// </summary>
        public static void Terminate() => DalteviaMain.ExitDaltevia();
    }
}
