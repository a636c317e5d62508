using System;

namespace Dot
{
    /// <summary>
    /// Names and defaults of the extra settings file (window places and sizes, EL1..EL20), the
    /// local application folder and the error dialog's sound.
    /// </summary>
    public static class Global
    {
        public static string Dlg() => "Error.mp3";
        public static string LocalAppDir() => PluginManager.ECORE.App.LocalAppPath;
        public static string EL11() => LocalAppDir();
        public static string EX() => "ExtraSettings";
        public static string EXP1() => "Window places and sizes of the Daltevia programs";
        public static string EXP2() => "Places are top,left and sizes are height,width";
        public static string Element() => "Extras";
        public static string ExtraLastDalteviaPos() => "LastDalteviaPos";
        public static string ExtraLastDesignerPos() => "LastDesignerPos";
        public static string ExtraLastManagerPos() => "LastManagerPos";
        public static string ExtraLastDalteviaSize() => "LastDalteviaSize";
        public static string ExtraLastDesignerSize() => "LastDesignerSize";
        public static string ExtraLastManagerSize() => "LastManagerSize";
        public static string ExtraLastMonitorCount() => "LastMonitorCount";
        public static string LastEL1() => "EL1";
        public static string LastEL2() => "EL2";
        public static string LastEL3() => "EL3";
        public static string LastEL4() => "EL4";
        public static string LastEL5() => "EL5";
        public static string LastEL6() => "EL6";
        public static string LastEL7() => "EL7";
        public static string LastEL8() => "EL8";
        public static string LastEL9() => "EL9";
        public static string LastEL10() => "EL10";
        public static string LastEL11() => "EL11";
        public static string LastEL12() => "EL12";
        public static string LastEL13() => "EL13";
        public static string LastEL14() => "EL14";
        public static string LastEL15() => "EL15";
        public static string LastEL16() => "EL16";
        public static string LastEL17() => "EL17";
        public static string LastEL18() => "EL18";
        public static string LastEL19() => "EL19";
        public static string LastEL20() => "EL20";
        /// <summary>Window place, "top,left".</summary>
        public static string Default() => "100,100";
        /// <summary>Main program size, "height,width".</summary>
        public static string Default2() => "720,1210";
        /// <summary>Designer and manager size, "height,width".</summary>
        public static string Default3() => "720,1210";
        /// <summary>Monitor count.</summary>
        public static string Default4() => "1";
        public static string Default5() => "";
        public static string ExceptionText() => "Failure writing extra settings file: ";
    }

    public static class Paths
    {
        /// <summary>The folder the programs are installed in.</summary>
        public static string CurrentDirectory() => AppDomain.CurrentDomain.BaseDirectory;
        public static string EL() => System.IO.Path.Combine(Global.LocalAppDir(), "ExtraSettings.xml");
    }
}

namespace Dot.Errors
{
    /// <summary>
    /// The program's error helper, for code that reports errors without holding it.
    /// </summary>
    public static class GlobalErrors
    {
        public static void IOError(string daMessage, string daPath) => PluginManager.Functions.Errors.IOError(daMessage, daPath);
        public static void Mp3PlaybackError() => PluginManager.Functions.Errors.Mp3PlaybackError();
        public static void CantFindMp3Error(string daValue) => PluginManager.Functions.Errors.CantFindMp3Error(daValue);
    }
}
