using System;
using System.Diagnostics;
using System.IO;

namespace TorvoTra
{
    /// <summary>
    /// What the settings screen starts: the update check, the documents, the support and community
    /// pages, the setup wizard, and its error reports through the program's error helper.
    /// </summary>
    static class Start
    {
        /// <summary>
        /// The files name no community page, so it points at this machine.
        /// </summary>
        private const string DiscordAddress = "http://localhost/discord";

        public static void ManualUpdate() => DalteviaMain.CheckForUpdate();

        public static void LaunchDocs() => DalteviaMain.OpenDocumentA();

        public static void LaunchWalkthrough() => DalteviaMain.OpenDocumentB();

        public static void LaunchSupport() => DalteviaMain.Errors.GotoSupportSite();

        public static void LaunchDiscord()
        {
            try
            {
                Process.Start(new ProcessStartInfo(DiscordAddress) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                DalteviaMain.Errors.GeneralError(ex.Message, DiscordAddress);
            }
        }

        /// <summary>
        /// Starts the setup wizard (InitialSetup.exe beside this program) and ends this program.
        /// </summary>
        public static void SetupWizard()
        {
            string wizard = Path.Combine(AppPaths.InstallFolder(), "InitialSetup.exe");
            try
            {
                Process.Start(new ProcessStartInfo(wizard) { UseShellExecute = true });
                DalteviaMain.ExitDaltevia();
            }
            catch (Exception ex)
            {
                DalteviaMain.Errors.GeneralError(ex.Message, wizard);
            }
        }

        public static void SetVolumeError() => DalteviaMain.Errors.SetVolumeError();

        public static void IOError(string daMessage, string daPath) => DalteviaMain.Errors.IOError(daMessage, daPath);

        public static void Mp3PlaybackError() => DalteviaMain.Errors.Mp3PlaybackError();

        public static void CantFindMp3Error(string daValue) => DalteviaMain.Errors.CantFindMp3Error(daValue);
    }
}
