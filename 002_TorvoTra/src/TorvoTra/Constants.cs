using PluginManager.ECORE;
using TorvoTra.ECORE;
using TorvoTra.Helpers;

namespace TorvoTra
{
    /// <summary>
    /// What the hub reads: the settings, the game plugin and the error helper that DalteviaMain
    /// created, the mode file, and the program's actions. Its hidden texts return their own names.
    /// </summary>
    static partial class Constants
    {
        public static ESettings SettingsConfig => DalteviaMain.Settings;

        public static GamePlugin CmdEng => DalteviaMain.Plugin;

        public static ErrorHelper ErrorHandler => DalteviaMain.Errors;

        public static bool ActiveCommandMode => DalteviaMain.IsActive;

        public static string InstalledPluginsPath => DalteviaMain.RootFolder;

        public static string GetModelsDataPath() => AppPaths.CurrentProfileFile();

        /// <summary>
        /// Reloads the first-loaded mode of the active plugin.
        /// </summary>
        public static void ReadAllXMLAndGetFirstLoaded() => DalteviaMain.Plugin.ReadAllXMLandGetFirstLoaded(GamePlugin.CurrentActivePlugin);

        public static void CloseApp() => DalteviaMain.ExitDaltevia();

        public static string 뤊() => nameof(뤊);
    }
}
