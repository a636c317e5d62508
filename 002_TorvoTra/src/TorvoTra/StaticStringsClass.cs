namespace TorvoTra
{
    /// <summary>
    /// The messages the plugin reader shows when a command of the plugin file can't be read.
    /// </summary>
    static class StaticStringsClass
    {
        public static string LoadCFGBaseActionErrorTitle = "Plugin Command Error";

        public static string LoadCFGBaseActionErrorMsg = "A command of this plugin could not be read. Check its actions in the Plugin Designer.";

        public static string LoadCFGBaseSIMActionErrorMsg = "A simultaneous command of this plugin could not be read. Check the commands it is part of in the Plugin Designer.";
    }
}
