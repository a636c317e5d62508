using System;
using System.IO;
using PluginDesigner.ECORE;
using PluginDesigner.Helpers;

namespace PluginDesigner
{
    /// <summary>
    /// What the whole designer shares: its settings, its error reporter, its folders and the mode
    /// type names.
    /// </summary>
    public static class Globals
    {
        private static ESettings settings;

        /// <summary>The settings file, read when first used.</summary>
        public static ESettings Settings => settings ?? (settings = new ESettings());

        public static ErrorHelper Errors { get; } = new ErrorHelper();

        public static string ProgramDirectory => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Each plugin has a folder here, with a folder per mode type holding its mode files.</summary>
        public static string PluginsDirectory => Path.Combine(ProgramDirectory, "Plugins");

        public static string SoundsFolder => Path.Combine(ProgramDirectory, "Sounds");

        /// <summary>The default plugin file that names the plugin and mode the designer opens with.</summary>
        public static string DefaultPluginFile => Path.Combine(PluginsDirectory, "DefaultPlugin.xml");

        public static bool SaveInProgress { get; set; }

        public const string LightIn = "Character";
        public const string Lm = "Vehicle";
        public const string ByeIn = "Interface";
        public const string ModeDes = "Misc";
        public const string ActiveInstalled = "True";

        /// <summary>Ends a save: empties the temp folder of the files the save staged there.</summary>
        public static void Cleanup()
        {
            string staged = Path.Combine(Utility.Paths.TempFolder(), Res.Strings.CopyCmdFile());
            if (File.Exists(staged))
            {
                File.Delete(staged);
            }
            SaveInProgress = false;
        }
    }
}
