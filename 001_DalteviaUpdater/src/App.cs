using System;

namespace DalteviaUpdater
{
    /// <summary>
    /// Extension methods for the WPF application, used at startup to allow only one running copy.
    /// </summary>
    public static class Extension
    {
        /// <summary>
        /// Held in a static field so the mutex stays alive for the whole process; if it were
        /// collected, a second copy could start.
        /// </summary>
        private static System.Threading.Mutex mutex;

        /// <summary>
        /// Check to see if the process is alone in running so they won't be able to open another application at the same time (Update Mode)
        /// </summary>
        /// <param name="application">Application namefield</param>
        /// <param name="uniqueName">Unique Name if existed or null if available</param>
        public static bool IsOneTimeLaunch(this System.Windows.Application application, string uniqueName = null)
        {
            // Default mutex name is machine, user and entry assembly name, so another user on the
            // same machine can still run their own copy.
            var filename = System.IO.Path.GetFileName(System.Reflection.Assembly.GetEntryAssembly().GetName().Name);
            uniqueName = uniqueName ?? string.Format("{0}_{1}_{2}", Environment.MachineName, Environment.UserName, filename);
            // Disposes the mutex on exit so the next launch can take ownership again.
            application.Exit += (sender, e) => mutex.Dispose();
            bool firstLaunch;
            // Creates the mutex already owned; firstLaunch is false when another process holds
            // that name.
            mutex = new System.Threading.Mutex(true, uniqueName,out firstLaunch);
            return firstLaunch;
        }
    }


    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            // Check whether it's single one time launch or not.
            if (Extension.IsOneTimeLaunch(this))
            {
                base.OnStartup(e);

                // Runs before the view models are built, so they can rely on whatever it prepares.
                DalteviaUpdater.ECORE.DasCore.StartApp();

                SimpleWPF.Core.SimpleCore simpleCore = new SimpleWPF.Core.SimpleCore();
                simpleCore.Startup(new ViewModels.AppViewModel(), new ViewModels.DalteviaUpdaterViewModel(), true);

                SimpleWPF.Core.DataTemplateManager dataTemplateManager = new SimpleWPF.Core.DataTemplateManager();
                dataTemplateManager.LoadDataTemplatesByConvention();
            }
            else
            {
                // Ends this copy only; the copy already running keeps going. It exits at once:
                // Shutdown() would still let the StartupUri window load, and that window reads
                // settings this copy never made.
                Environment.Exit(0);
            }
        }
    }
}
