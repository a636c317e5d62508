namespace PluginDesigner.Models
{
    /// <summary>Values the action editor checks against.</summary>
    public static class PluginDesignerModel
    {
        /// <summary>The characters a hold time may hold.</summary>
        public const string ECMDKeyList = "0123456789";

        /// <summary>The folder the mode paths of change-mode actions start from.</summary>
        public static string APPDATA => Globals.PluginsDirectory;
    }
}
