using System;
using System.IO;

namespace TorvoTra
{
    /// <summary>
    /// The folders and files of the program: its install folder, the user's data folder with the
    /// current mode file, and its own temp folder there.
    /// </summary>
    static class AppPaths
    {
        public static string InstallFolder() => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// The local folder that every Daltevia program keeps its settings in.
        /// </summary>
        public static string DataFolder() => PluginManager.ECORE.App.LocalAppPath;

        /// <summary>
        /// The GPDetails file of the mode the program starts with.
        /// </summary>
        public static string CurrentProfileFile() => Path.Combine(DataFolder(), "ActiveMode.xml");

        /// <summary>
        /// The program's own temp folder, emptied at each start.
        /// </summary>
        public static string TempFolder() => Directory.CreateDirectory(Path.Combine(DataFolder(), "Temp")).FullName;

        public static string DocumentA() => Path.Combine(InstallFolder(), "Docs", nameof(DocumentA) + ".pdf");
        public static string DocumentB() => Path.Combine(InstallFolder(), "Docs", nameof(DocumentB) + ".pdf");
        public static string DocumentC() => Path.Combine(InstallFolder(), "Docs", nameof(DocumentC) + ".pdf");
        public static string DocumentD() => Path.Combine(InstallFolder(), "Docs", nameof(DocumentD) + ".pdf");
        public static string DocumentE() => Path.Combine(InstallFolder(), "Docs", nameof(DocumentE) + ".pdf");
    }
}
