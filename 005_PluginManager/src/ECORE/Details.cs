using System.IO;

namespace PluginManager.ECORE
{
    /// <summary>
    /// Folder, root element and header comments of the settings file.
    /// </summary>
    public static class Details
    {
        public static string ESettingsDirectory => Path.GetDirectoryName(App.ESettingsFilePath);
        public const string ESettingsRoot = "DalteviaSettings";
        public const string ESettingsHeader1 = "Daltevia settings, shared by every Daltevia program";
        public const string ESettingsHeader2 = "Values are read when a program starts";
    }
}
