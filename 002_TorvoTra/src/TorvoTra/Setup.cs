using System.Collections.Generic;
using PluginManager.ECORE;
using TorvoTra.Helpers;
using TorvoTra.Models;

namespace TorvoTra
{
    /// <summary>
    /// What the licence and plugin screens call: the settings, the installed plugins, the current
    /// mode and its plugin, the purchase page, the setup wizard and the program's end.
    /// </summary>
    static class Setup
    {
        public static ESettings Settings => DalteviaMain.Settings;

        public static ESettings ECoreData => DalteviaMain.Settings;

        public static ErrorHelper ErrorHandler => DalteviaMain.Errors;

        /// <summary>
        /// Raised when the licence server answers before a key number was ever stored.
        /// </summary>
        public static bool EmergencyFlag;

        /// <summary>
        /// The product a first activation registers the key for: the trial product.
        /// </summary>
        public static string ProductReference => Constants.DALTEVIA;

        /// <summary>
        /// The plugins installed under the plugin folder, as the program read them at start.
        /// </summary>
        public static IEnumerable<GPDetail> GetInstalledGPDetails() => DalteviaMain.Profiles;

        /// <summary>
        /// Reads the mode file again, so the program goes on with the mode just chosen.
        /// </summary>
        public static void LoadSettingsFile() => DalteviaMain.LoadCurrentProfile();

        /// <summary>
        /// Looks again for the controllers whose buttons the plugin's commands are bound to.
        /// </summary>
        public static void LoadKeyBinding() => DalteviaMain.RefreshEngine();

        /// <summary>
        /// Reads the stored licence key and state from the settings file.
        /// </summary>
        public static void LoadLicense() => Settings.LoadESettings();

        public static void LearnMore() => Constants.LaunchPurchaseWebPage();

        public static void SaveLicense_Close() => DalteviaMain.ExitDaltevia();

        public static void Close() => DalteviaMain.ExitDaltevia();

        public static void ShowGameSettings() => Start.SetupWizard();

        public static void SetAndCheckDefaultPath() => Start.SetupWizard();
    }
}
