using TorvoTra;

namespace Derp
{
    /// <summary>
    /// The names ECmdLoader reads from a command node and its action nodes (the names the plugin
    /// designer writes), the namespace of the action classes, the values that turn a flag on, and the
    /// punctuation typed without Shift. The texts of the error messages stay hidden: each returns
    /// its own name.
    /// </summary>
    static class Constants
    {
        // Command node attributes
        public static string 룖() => "SpknCmd";
        public static string 룷() => "Partof";
        public static string 룹() => "RevMp3";
        public static string 뤥() => "RevCmd";
        public static string 룈() => "HasSimCmds";
        public static string 뤨() => "HasRevAction";
        public static string 룙() => "ModeToChangeTo";
        public static string 뤟() => "XBoxButton";
        public static string 룲() => "Joy1Button";
        public static string 뤕() => "Joy2Button";
        public static string 룳() => "BtnType";

        // Action node and its attributes
        public static string 룏() => "EAction";
        public static string 뤠() => "EType";
        public static string 루() => "EValue";
        public static string 뤑() => "EHold";
        public static string 뤲() => "ERepeat";
        public static string 뤪() => "KeyLock";
        public static string 룱() => "Flag1";
        public static string 뤉() => "Flag2";

        // Namespace of the action classes
        public static string 뤛() => "Derp.";

        // A flag's on value, as the designer writes a bool (a key action's KeyLock)
        public static string 룞() => bool.TrueString;

        // The on value of a mode change's KeyLock and an mp3's random Flag1, as the designer
        // writes them; the off value is "KeyLoad"
        public static string FlagOn() => "RandomMp3List";

        public static string 룀() => nameof(룀);

        // Punctuation typed without Shift
        public static string 룈뤢() => Strings.Punctuation1();
        public static string 룈룓() => Strings.Punctuation2();
        public static string 뤞() => Strings.Punctuation3();
        public static string 뤂() => Strings.Punctuation4();
        public static string 룈룒() => Strings.Punctuation5();
        public static string 룈룆() => Strings.Punctuation6();
        public static string 룈뤣() => Strings.Punctuation7();
        public static string 룈룐() => Strings.Punctuation8();
        public static string 룈뤓() => Strings.Punctuation9();
        public static string 룈룬() => Strings.Punctuation10();

        // Message texts
        public static string 뤕뤰() => nameof(뤕뤰);
        public static string 뤕룢() => nameof(뤕룢);
        public static string 뤕뤦() => nameof(뤕뤦);
        public static string 뤕룶() => nameof(뤕룶);
        public static string 뤕룩() => nameof(뤕룩);
        public static string 룈뤏() => nameof(룈뤏);
    }
}
