/*
 * Starts the application only when IsOneTimeLaunch returns true and otherwise shuts down. On the
 * allowed path it records the session start time, runs the Daltevia setup, starts SimpleCore with
 * the app and Daltevia view models, and then loads the data templates by convention.
 */
using TorvoTra.Common;
using TorvoTra.ViewModels;
using SimpleWPF.Core;
using AppCore = System.Windows.Application;
using System.Security.Cryptography;
#pragma warning disable
namespace TorvoTra
{
    public partial class App : System.Windows.Application
    {
        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            if (this.IsOneTimeLaunch())
            {
                base.OnStartup(e);

                AppSession.RecordStartTime();
                // Settings, extra settings, error helper, plugin and engine are created once,
                // before any view model reads them.
                DalteviaMain.SetUpDaltevia();

                SimpleCore old_core = new SimpleCore();
                old_core.Startup(new AppViewModel(), new DalteviaViewModel(), true);

                DataTemplateManager dt_mnager = new DataTemplateManager();
                dt_mnager.LoadDataTemplatesByConvention();

            }
            else
            {
                // Shutdown is called without base.OnStartup, so none of the setup in the other
                // branch runs.
                Shutdown();
            }
        }
    }
}
