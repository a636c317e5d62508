using System;
using System.Diagnostics;
using System.IO;

namespace PluginDesigner.LoggingModule
{
    /// <summary>
    /// Collects the program's trace output from start-up; WriteLog adds it to PluginDesigner.log in
    /// the data folder.
    /// </summary>
    public static class LoggingSetup
    {
        private static readonly StringWriter log = new StringWriter();

        /// <summary>True when the trace output already goes straight to the log file.</summary>
        public static bool LogEnabled { get; set; }

        public static void Initialize()
        {
            Trace.Listeners.Add(new TextWriterTraceListener(log));
            Trace.WriteLine(DateTime.Now + " PluginDesigner started");
        }

        public static void WriteLog()
        {
            Trace.Flush();
            Directory.CreateDirectory(ECORE.C.DalteviaPath);
            File.AppendAllText(Path.Combine(ECORE.C.DalteviaPath, "PluginDesigner.log"), log.ToString());
        }
    }
}
