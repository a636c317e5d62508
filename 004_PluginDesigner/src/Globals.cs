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

        private static ErrorHelper errors;

        /// <summary>The error reporter, made when first used (it makes the dialog window).</summary>
        public static ErrorHelper Errors => errors ?? (errors = new ErrorHelper());

        public static string ProgramDirectory => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// The plugins folder shared with the plugin manager and the main program: a folder per
        /// plugin, with a folder per mode type holding its mode files.
        /// </summary>
        public static string PluginsDirectory => Path.Combine(C.DalteviaPath, "Daltevia_Plugin");

        public static string SoundsFolder => Path.Combine(ProgramDirectory, "Sounds");

        /// <summary>
        /// Names the plugin and mode the designer opens with (its first GPDetails): the active mode
        /// file in the data folder, which the main program and the plugin manager write before they
        /// start the designer; each save rewrites it with the edited mode.
        /// </summary>
        public static string DefaultPluginFile => Path.Combine(C.DalteviaPath, "ActiveMode.xml");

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
