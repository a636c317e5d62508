using System.IO;

namespace Utility
{
    /// <summary>The designer's working files.</summary>
    public static class Paths
    {
        public static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "PluginDesigner");
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The file that hands the edited commands to the main program.</summary>
        public static string TransferCmd() => Path.Combine(PluginDesigner.Globals.PluginsDirectory, "Transfer.xml");
    }
}
