using SimpleWPF.Core;
using InitialSetup.ViewModels;
using System.Windows;

namespace InitialSetup
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Runs only in the first instance; a second launch shuts down before any session, window
        /// or view model is created.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            //App already running? Exit
            //Controls whether program can run multiple instances at the same time
            if (!this.IsOneTimeLaunch())
            {
                // exit the application
                this.Shutdown();
                return;
            }

            base.OnStartup(e);

            // Session setup runs before SimpleCore starts so the window and view models find it
            // ready.
            InitialSetup.Properties.SetupSession.Run();

            SimpleCore simpleCore = new SimpleCore();
            simpleCore.Startup(new AppViewModel(), new ViewModels.InitialSetupViewModel(), true);

            // Views are matched to view models by name, so renaming either breaks the template
            // lookup.
            DataTemplateManager dtm = new DataTemplateManager(); //DataTemplateManager is used for dynamic loading user controls by using naming
            dtm.LoadDataTemplatesByConvention();
        }
    }
}
