using System;
using System.Diagnostics;
using System.IO;

namespace PluginDesigner.LoggingModule
{
    /// <summary>
    /// Collects the program's trace output from start-up; WriteLog puts it in PluginDesigner.log
    /// beside the program.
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
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PluginDesigner.log"), log.ToString());
        }
    }
}
