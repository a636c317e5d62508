using TorvoTra;
using TorvoTra.Helpers;

namespace Globals
{
    /// <summary>
    /// The program's folder, which holds its resources and the installed plugins.
    /// </summary>
    static class StaticFilePath
    {
        public static string StartPathFolder => AppPaths.InstallFolder();

        public static string PluginDirectory => AppPaths.InstallFolder();
    }

    /// <summary>
    /// What the plugin reader reports to: whether the loaded plugin has controller-bound commands,
    /// the folder icons are relative to, and the error helper.
    /// </summary>
    static class PluginListView
    {
        public static bool IsConfigured;

        public static string StartPathFolder => StaticFilePath.StartPathFolder;

        public static ErrorHelper error => DalteviaMain.Errors;
    }
}
