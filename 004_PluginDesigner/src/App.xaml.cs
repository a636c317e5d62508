/*
 * Starts the app only if no other instance on this machine and user already holds the
 * single-launch mutex. The first instance sets up logging, starts the core with the app and
 * designer view models, and then registers data templates by convention. Any later instance shuts
 * down at once.
 */
using SimpleWPF.Core;
using PluginDesigner.ViewModels;
using PluginDesigner.LoggingModule;

namespace PluginDesigner
{
    public partial class App : System.Windows.Application
    {
        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            // Passing null makes IsOneTimeLaunch build the mutex name from the machine, user and
            // entry assembly name.
            if (this.IsOneTimeLaunch(null))
            {
                base.OnStartup(e);
                LoggingSetup.Initialize();
                var core = new SimpleCore();
                core.Startup(new AppViewModel(), new PluginDesignerViewModel(), true);
                var templateManager = new DataTemplateManager();
                templateManager.LoadDataTemplatesByConvention();
            }
            else
            {
                Shutdown();
            }
        }
    }
}
