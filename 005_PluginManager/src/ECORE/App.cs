using System;
using System.IO;

namespace PluginManager.ECORE
{
    /// <summary>
    /// Where the settings that every Daltevia program shares are kept: the local application folder
    /// and the settings file inside it.
    /// </summary>
    public static class App
    {
        public static string LocalAppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Daltevia");

        public static string ESettingsFilePath => Path.Combine(LocalAppPath, "ESettings.xml");
    }
}
