/*
 * Detects a repeat launch by creating a named mutex keyed to the machine, user and entry assembly,
 * and reporting whether this process created it.
 */
using System.Reflection;
using System.Threading;
using System.Windows;
using System.IO;
using System;

namespace PluginDesigner
{
    public static class Extension
    {
        static Mutex mutex;
        public static bool IsOneTimeLaunch(this Application application, string uniqueName = null)
        {
            var fileName = Path.GetFileName(Assembly.GetEntryAssembly().GetName().Name);

            uniqueName = uniqueName ?? string.Format("{0}:{1}:{2}",
                Environment.MachineName, Environment.UserName, fileName);

            // The lambda reads the static field only when Exit fires, so it can be attached before
            // the mutex is assigned.
            application.Exit += (s, e) => mutex.Dispose();

            // isowner is true only when this call created the mutex. A second process run by the
            // same user on the same machine gets false.
            mutex = new Mutex(true, uniqueName, out bool isowner);
            return isowner;
        }
    }
}
