/*
 * Lets only one copy run per machine, user and entry assembly by creating a named mutex; the first
 * process to create the name gets true and later launches get false.
 */
using System.Threading;
using System.Windows;
using System.Reflection;
using System.IO;

namespace InitialSetup
{
    public static class Extension
    {
        private static Mutex mutex;
        public static bool IsOneTimeLaunch(this Application application, string uniqueName = null)
        {
            string entryFileName = Path.GetFileName(Assembly.GetEntryAssembly().GetName().Name);

            //Control whether program can run multiple instances at the same time
            uniqueName = uniqueName ?? string.Format("AvaPlan 2.0 Setup - {0} {1} {2}", System.Environment.MachineName, System.Environment.UserName, entryFileName);
            application.Exit += (e, a) => mutex.Dispose();
            bool isOneTimeLaunch;
            // The mutex stays in the static field so it lives until the Exit handler disposes it.
            mutex = new Mutex(true, uniqueName, out isOneTimeLaunch);
            return isOneTimeLaunch;
        }
    }
}
