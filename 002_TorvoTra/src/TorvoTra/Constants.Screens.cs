using System;
using System.Diagnostics;
using System.IO;

namespace TorvoTra
{
    /// <summary>
    /// What only the screens read: the licence answers and states, the hub's flags, the other
    /// programs it starts, and the addresses it opens. Addresses the files lack point at this
    /// machine; hidden texts return their own names.
    /// </summary>
    static partial class Constants
    {
        // Licence server: request, answers and product references
        public static string EKCURL => "http://localhost/license/check";
        public static string KeyAPI => nameof(KeyAPI);
        public static string APIKey => nameof(APIKey);
        public static string KeyNumber => nameof(KeyNumber);
        public static string KeyKey => nameof(KeyKey);
        public static string EmNetCmdEngUserAgent => nameof(EmNetCmdEngUserAgent);
        public static string OkSend => nameof(OkSend);
        public static string RegSuc => nameof(RegSuc);
        public static string RegFail => nameof(RegFail);
        public static string NOK => nameof(NOK);
        public static string DALTEVIA => nameof(DALTEVIA);
        public static string LFLTSILVER => nameof(LFLTSILVER);
        public static string LFLTBRONZE => nameof(LFLTBRONZE);

        // Licence states stored in the settings
        public static string LicTRIAL => nameof(LicTRIAL);
        public static string LicModTRIAL => nameof(LicModTRIAL);
        public static string LicSILVER => nameof(LicSILVER);
        public static string LicModSILVER => nameof(LicModSILVER);
        public static string LicBRONZE => nameof(LicBRONZE);
        public static string LicModBRONZE => nameof(LicModBRONZE);

        // Messages
        public static string PleaseContactSupport => nameof(PleaseContactSupport);
        public static string LicenseAlreadyRegistered => nameof(LicenseAlreadyRegistered);
        public static string WebProblemStopCode => nameof(WebProblemStopCode);
        public static string CloudDownloadError => nameof(CloudDownloadError);
        public static string SenUserError => nameof(SenUserError);
        public static string EnvAppClose => nameof(EnvAppClose);
        public static string EnvAppActive => nameof(EnvAppActive);
        public static string ActiveCmdEngCheck => nameof(ActiveCmdEngCheck);
        public static string DalteviaActiveProcessConst => nameof(DalteviaActiveProcessConst);

        // The GPDetails written when the hub closes
        public static string Daltevia => nameof(Daltevia);
        public static string DalteviaIcon => nameof(DalteviaIcon);
        public static string NotApplicable => nameof(NotApplicable);
        public static string ActiveCmdEngCheckTits => nameof(ActiveCmdEngCheckTits);
        public static string CheckCall => nameof(CheckCall);
        public static string MsgEMoad => nameof(MsgEMoad);
        public static string ReadyCommands => nameof(ReadyCommands);
        public static string LastST1 => nameof(LastST1);

        // The Plugin Manager shortcuts
        public static string PluginManager => nameof(PluginManager);
        public static string ManagerPathWshShort => nameof(ManagerPathWshShort);
        public static string ManagerExeUpdLoc => nameof(ManagerExeUpdLoc);
        public static string ManagerIconWshShortLoc => nameof(ManagerIconWshShortLoc);

        /// <summary>
        /// The machine the licence is registered to.
        /// </summary>
        public static string AppPath => DalteviaMain.HardwareId;

        public static bool AllowInternetConnection;
        public static bool ConnectionAvailable;
        public static bool FirstRunRefreshControlBoard;
        public static bool IsSilver;
        public static bool MainWindowClosed;
        public static int TrialDaysLeft;
        public static string DaAppHTTC;
        public static string ActivePluginKeyPair;

        /// <summary>
        /// The list of plugins in the plugin library, where the Plugin Manager reads it.
        /// </summary>
        public static string GetAvailablePluginsPath() => global::PluginManager.PathTools.PluginListAddress;

        /// <summary>
        /// The licence is in force: the engine listens for the plugin's commands, started afresh so
        /// that it takes the plugin and the settings the hub now holds.
        /// </summary>
        public static void QueryServerDalteviaSite()
        {
            DalteviaMain.StopEngine();
            DalteviaMain.StartEngine();
        }

        /// <summary>
        /// Lets go of any key the engine holds before the user leaves the hub.
        /// </summary>
        public static void ListenForClick() => DalteviaMain.ReleaseKeys();

        /// <summary>
        /// Starts the Plugin Manager.
        /// </summary>
        public static void LoadPlugin() => StartProgram("PluginManager.exe");

        /// <summary>
        /// Starts the Plugin Designer.
        /// </summary>
        public static void SafeToSendEmail() => StartProgram("PluginDesigner.exe");

        /// <summary>
        /// Starts the setup wizard, which takes over from this program.
        /// </summary>
        public static void ReloadModelsEmail() => Start.SetupWizard();

        /// <summary>
        /// Opens the purchase page; the files name no address, so it is this machine.
        /// </summary>
        public static void LaunchPurchaseWebPage() => StartProgram("http://localhost/purchase");

        private static void StartProgram(string fileName)
        {
            string target = fileName.StartsWith("http") ? fileName : Path.Combine(AppPaths.InstallFolder(), fileName);
            try
            {
                Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                DalteviaMain.Errors.GeneralError(ex.Message, target);
            }
        }
    }
}
