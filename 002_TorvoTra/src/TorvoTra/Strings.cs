using System.IO;
using Globals;

namespace TorvoTra
{
    /// <summary>
    /// The names, patterns and keys DalteviaMain reads. The attribute names are those of the
    /// GPDetails element that DataService writes; the profile markers are the mode types
    /// (Character, Vehicle, Interface and Misc, the types the designer writes, and Standard, the
    /// type of the stock plugin shipped beside the program as Daltevia and copied into RootFolder,
    /// as the settings' first LastActiveMode).
    /// Texts that no file of the program fixes stay hidden: each returns its own name.
    /// </summary>
    static class Strings
    {
        public static string RootFolder() => Path.Combine(StaticFilePath.PluginDirectory, "Daltevia_Plugin");
        public static string InfoA() => nameof(InfoA);
        public static string InfoB() => nameof(InfoB);
        public static string InfoC() => nameof(InfoC);

        // The stock plugin: name, icon, mode, mode type, EID, version, description and setup
        public static string DefaultProfileName() => "Daltevia";
        public static string DefaultProfileSubfolder() => "Daltevia.png";
        public static string DefaultArg3() => "Daltevia";
        public static string DefaultArg4() => "Standard";
        public static string DefaultArg9() => "WGI";
        public static string DefaultArg10() => "1.0.0";
        public static string DefaultArg11() => nameof(DefaultArg11);
        public static string DefaultArg12() => string.Empty;
        public static string DefaultProfileFile() => "Daltevia.xml";

        public static string ProfileSearchPattern() => "*.xml";
        public static string AllFoldersPattern() => "*";
        public static string AllFilesPattern() => "*.*";
        public static string ProfileMarker1() => "Character";
        public static string ProfileMarker2() => "Vehicle";
        public static string ProfileMarker3() => "Interface";
        public static string ProfileMarker4() => "Misc";

        // GPDetails attributes, in the order of the GPDetail constructor
        public static string IdAttribute() => "GPName";
        public static string PathAttribute() => "GPIcon";
        public static string ProfileAttribute3() => "ModeName";
        public static string ProfileAttribute4() => "ModeType";
        public static string ProfileAttribute5() => "LinkedTo";
        public static string ActiveAttribute() => "FirstLoaded";
        public static string ActiveValue() => bool.TrueString;
        public static string ProfileAttribute7() => "GPVideo";
        public static string ProfileAttribute8() => "DIP";
        public static string ProfileAttribute9() => "EID";
        public static string ProfileAttribute10() => "PluginVersion";
        public static string ProfileAttribute11() => "PluginDescription";
        public static string ProfileAttribute12() => "PluginSetup";
        public static string ProfileAttribute13() => "Ep1";
        public static string ProfileAttribute14() => "Ep2";
        public static string ProfileAttribute15() => "Ep3";
        public static string ProfileAttribute16() => "Ep4";
        public static string ProfileAttribute17() => "Ep5";

        public static string PluginMissingMessage() => nameof(PluginMissingMessage);
        public static string PluginMissingCaption() => nameof(PluginMissingCaption);
        public static string LaunchErrorSource() => nameof(LaunchErrorSource);

        public static string HardwareQuery() => "SELECT ProcessorId FROM Win32_Processor";
        public static string HardwareProperty() => "ProcessorId";

        // The updater is the installer program; a restart starts this program again
        public static string UpdaterExe() => "DalteviaUpdater.exe";
        public static string UpdateCheckerExe() => "DalteviaUpdater.exe";
        public static string RestartExe() => "Daltevia Interface.exe";
        public static string RestartAltExe() => "Daltevia Interface.exe";
        public static string ExitMarker() => "1";

        // Modifier keys released on exit, as Keys names
        public static string ReleaseKey1() => "LShiftKey";
        public static string ReleaseKey2() => "RShiftKey";
        public static string ReleaseKey3() => "LControlKey";
        public static string ReleaseKey4() => "RControlKey";
        public static string ReleaseKey5() => "LMenu";
        public static string ReleaseKey6() => "RMenu";

        // Punctuation typed without Shift on a US keyboard
        public static string Punctuation1() => "-";
        public static string Punctuation2() => "=";
        public static string Punctuation3() => "[";
        public static string Punctuation4() => "]";
        public static string Punctuation5() => "\\";
        public static string Punctuation6() => ";";
        public static string Punctuation7() => "'";
        public static string Punctuation8() => ",";
        public static string Punctuation9() => ".";
        public static string Punctuation10() => "/";
    }
}
