using PluginManager;
using PluginManager.Helpers;

namespace NonStaticData
{
    /// <summary>
    /// The error helper and folders that Functions.Initialize set up, under the names the data
    /// service and the dialogs read.
    /// </summary>
    public static class AppData
    {
        public static ErrorHelper ErrorLogger => Functions.Errors;
        public static string daPath => Functions.GamePath;
        public static string DefAppPath => Dot.Paths.CurrentDirectory();
    }

    public static class LauncherPaths
    {
        /// <summary>The plugin the launcher loads: the same file as the active mode.</summary>
        public static string LauncherXML() => PathTools.ActiveModeXmlPath();
    }
}
