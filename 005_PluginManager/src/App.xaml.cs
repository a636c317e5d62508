using System;
using System.Threading;
using System.Windows;
using PluginManager.ViewModels;
using SimpleWPF.Core;

namespace PluginManager
{
    public partial class App : Application
    {
        /// <summary>
        /// Kept for the whole run: while this process owns it, a second copy shuts down.
        /// </summary>
        static Mutex singleInstance;

        protected override void OnStartup(StartupEventArgs e)
        {
            singleInstance = new Mutex(true, string.Format("{0}:{1}:PluginManager", Environment.MachineName, Environment.UserName), out bool isFirst);
            if (isFirst)
            {
                base.OnStartup(e);
                // Settings, error helper and plugins folder are made here, before any view model reads them.
                Functions.Initialize();
                var core = new SimpleCore();
                core.Startup(new AppViewModel(), new PluginManagerViewModel(), true);
                var templateManager = new DataTemplateManager();
                templateManager.LoadDataTemplatesByConvention();
                // Set here: the error helper's dialog window, made first, would otherwise count as the main window.
                MainWindow = new MainWindow();
                MainWindow.Show();
            }
            else
            {
                Shutdown();
            }
        }
    }
}
