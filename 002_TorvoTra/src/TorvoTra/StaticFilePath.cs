using TorvoTra;
using TorvoTra.Helpers;

namespace Globals
{
    /// <summary>
    /// The program's folder, which holds its resources, and the shared data folder, which holds
    /// the installed plugins.
    /// </summary>
    static class StaticFilePath
    {
        public static string StartPathFolder => AppPaths.InstallFolder();

        public static string PluginDirectory => AppPaths.DataFolder();
    }

    /// <summary>
    /// What the plugin reader reports to: whether the loaded plugin has controller-bound commands,
    /// the folder icons are relative to, and the error helper.
    /// </summary>
    static class PluginListView
    {
        public static bool IsConfigured;

        public static string StartPathFolder => StaticFilePath.PluginDirectory;

        public static ErrorHelper error => DalteviaMain.Errors;
    }
}
