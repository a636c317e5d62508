using TorvoTra;

namespace Derp
{
    /// <summary>
    /// The names ECmdLoader reads from a command node and its action nodes (the names the plugin
    /// designer writes), the namespace of the action classes and the values that turn a flag on.
    /// The texts of the error messages stay hidden: each returns its own name.
    /// </summary>
    static class Constants
    {
        // Command node attributes
        public static string SpknCmdAttribute() => "SpknCmd";
        public static string PartofAttribute() => "Partof";
        public static string RevMp3Attribute() => "RevMp3";
        public static string RevCmdAttribute() => "RevCmd";
        public static string HasSimCmdsAttribute() => "HasSimCmds";
        public static string HasRevActionAttribute() => "HasRevAction";
        public static string ModeToChangeToAttribute() => "ModeToChangeTo";
        public static string XBoxButtonAttribute() => "XBoxButton";
        public static string Joy1ButtonAttribute() => "Joy1Button";
        public static string Joy2ButtonAttribute() => "Joy2Button";
        public static string BtnTypeAttribute() => "BtnType";

        // Action node and its attributes
        public static string ActionElement() => "EAction";
        public static string ETypeAttribute() => "EType";
        public static string EValueAttribute() => "EValue";
        public static string EHoldAttribute() => "EHold";
        public static string ERepeatAttribute() => "ERepeat";
        public static string KeyLockAttribute() => "KeyLock";
        public static string Flag1Attribute() => "Flag1";
        public static string Flag2Attribute() => "Flag2";

        // Namespace of the action classes
        public static string ActionNamespace() => "Derp.";

        // A flag's on value, as the designer writes a bool (a key action's KeyLock)
        public static string FlagTrue() => bool.TrueString;

        // The on value of a mode change's KeyLock and an mp3's random Flag1, as the designer
        // writes them; the off value is "KeyLoad"
        public static string FlagOn() => "RandomMp3List";

        public static string 룀() => nameof(룀);

        // Message texts
        public static string 뤕뤰() => nameof(뤕뤰);
        public static string 뤕룢() => nameof(뤕룢);
        public static string 뤕뤦() => nameof(뤕뤦);
        public static string 뤕룶() => nameof(뤕룶);
        public static string 뤕룩() => nameof(뤕룩);
        public static string 룈뤏() => nameof(룈뤏);
    }
}
