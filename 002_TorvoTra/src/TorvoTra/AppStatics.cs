using System.IO;
using Globals;
using PluginManager.ECORE;
using TorvoTra.ECORE;

namespace TorvoTra
{
    public partial class App
    {
        /// <summary>
        /// The objects DalteviaMain created, under the names the engine reads.
        /// </summary>
        public static ESettings go_Settings => DalteviaMain.Settings;

        public static ExtraSettings go_ControllerSettings => DalteviaMain.Extras;

        public static GamePlugin go_Local => DalteviaMain.Plugin;

        /// <summary>
        /// The loaded plugin has commands bound to controller buttons.
        /// </summary>
        public static bool CBBActive => PluginListView.IsConfigured;

        public static bool appdebug;

        public static bool daCancel;

        public static bool releaseCancel;

        /// <summary>
        /// The ready and standby sounds are kept in the voice pack folder.
        /// </summary>
        public static string Mp3Folder => DalteviaMain.Settings.VoicePacksDir;

        /// <summary>
        /// The active plugin's folder, which its command sounds are relative to.
        /// </summary>
        public static string RevMp3Folder => Path.Combine(DalteviaMain.RootFolder, GamePlugin.CurrentActivePlugin ?? string.Empty);

        public static string SoundFolder => Path.Combine(GetAppDirectory(), "Resources");

        public static string GetAppDirectory() => AppPaths.InstallFolder();

        /// <summary>
        /// Drops the stored reverse commands.
        /// </summary>
        public static void UnitTypeTest() => DalteviaMain.ClearList();
    }
}
