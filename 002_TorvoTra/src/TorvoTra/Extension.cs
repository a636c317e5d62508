using System;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.IO;

namespace TorvoTra;

public static class Extension
{
    /// <summary>
    /// Returns true only for the first instance, which creates and holds the named mutex. That
    /// mutex is disposed when the application exits.
    /// </summary>
    public static bool IsOneTimeLaunch(this Application application, string uniqueName = null)
    {
        string assemblyName = Path.GetFileName(Assembly.GetEntryAssembly().GetName().Name);
        // By default the name is built from the machine name, the user name and the assembly name.
        uniqueName = uniqueName ?? string.Format(Constants.뤊(), Environment.MachineName, Environment.UserName, assemblyName);
        application.Exit += delegate { singleInstanceMutex.Dispose(); };
        bool isOneTimeLaunch;
        singleInstanceMutex = new Mutex(true, uniqueName, out isOneTimeLaunch);
        return isOneTimeLaunch;
    }
    static Mutex singleInstanceMutex;
}
