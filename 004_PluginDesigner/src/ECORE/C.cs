using System;
using System.IO;

namespace PluginDesigner.ECORE
{
    /// <summary>
    /// The attribute names of the settings file (the names 005 writes), its defaults and its place.
    /// </summary>
    public static class C
    {
        /// <summary>The folder shared by the programs for their settings, under the local application data.</summary>
        public static readonly string DalteviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Daltevia");
        public static readonly string GlobalSettingsPath = DalteviaPath;
        public static readonly string DalteviaSettingsFilePath = Path.Combine(DalteviaPath, "ESettings.xml");
        public const string Empty = "False";
        public const string Zero = "0";
        public const string Off = "Off";
        public const string Six = "6";
        public const string CurrentAppVersion = "3.3.2.0";
        public const string DefaultHoldAndTalk = "200";
        public const string DefaultShowInstructions = "True";
        public const string DefaultDalteviaVoiceVol = "66";
        public const string DefaultConfLevel = "5";
        public const string DefaultMicVolume = "100";
        public const string DefaultAppLang = "en-US";
        public const string DefaultStbyCmd = "Standing by";
        public const string DefaultStbyCmdMp3 = "StandingBy.mp3";
        public const string DefaultRdyCmd = "Ready";
        public const string DefaultRdyCmdMp3 = "Ready.mp3";
        public const string DefaultScreenPos = "100 100 1210 720";
        public const string DefaultKeyNumber = "0";
        public const string MaxApp = "1210 720";
        public const string DalteviaApp = "Small";
        public const string DefaultLastControlType = "Keyboard";
        public const string DefaultE2 = "";
        public const string DefaultE3 = "None";
        public const string DefaultE4 = "";
        public const string DefaultE5 = "";
        public const string DefaultE6 = "";
        public const string DalteviaSettingsRoot = "DalteviaSettings";
        public const string DalteviaSettingsRootNode = "Settings";
        public const string DalteviaCommentLicenseKey = " Daltevia settings: licence key and status. ";
        public const string DalteviaCommentAppVersion = " Daltevia settings: application version and preferences. ";
        public const string CantSaveGlobalSettings = "The settings could not be saved: ";
        public const string ELicKey = "LicKey";
        public const string ESetDone = "SetDone";
        public const string EDalteviaVersion = "DalteviaVersion";
        public const string EHTTCStatus = "HTTCStatus";
        public const string EHTTCMode = "HTTCMode";
        public const string EHTTCKey1 = "HTTCKey1";
        public const string EHTTCKey2 = "HTTCKey2";
        public const string EHTTCKey3 = "HTTCKey3";
        public const string EPFCKey = "PFCKey";
        public const string EHTTCReleaseTime = "HTTCReleaseTime";
        public const string EShowLastSpknCmd = "ShowLastSpknCmd";
        public const string EShowInstructions = "ShowInstructions";
        public const string EDalteviaVoiceVol = "DalteviaVoiceVol";
        public const string EConfLevel = "ConfLevel";
        public const string EMicVolume = "MicVolume";
        public const string ELastAudioInput = "LastAudioInput";
        public const string ELastAudioOutput = "LastAudioOutput";
        public const string ELastSpeechProfile = "LastSpeechProfile";
        public const string EActiveOnLoad = "ActiveOnLoad";
        public const string EAppLang = "AppLang";
        public const string EStbyCmd = "StbyCmd";
        public const string EStbyCmdMp3 = "StbyCmdMp3";
        public const string ERdyCmd = "RdyCmd";
        public const string ERdyCmdMp3 = "RdyCmdMp3";
        public const string ELastScreenPos = "LastScreenPos";
        public const string EKeyNumber = "KeyNumber";
        public const string ELicenseStatus = "LicenseStatus";
        public const string ELastScreenSize = "LastScreenSize";
        public const string ELastScreenType = "LastScreenType";
        public const string ECurrentAppWindow = "CurrentAppWindow";
        public const string EEULAAccepted = "EULAAccepted";
        public const string ELastUpdateCheck = "LastUpdateCheck";
        public const string ELastControlType = "LastControlType";
        public const string ELastJoystickGUID = "LastJoystickGUID";
        public const string ELastJoyButton = "LastJoyButton";
        public const string ELastXboxButton = "LastXboxButton";
        public const string EInstalled = "Installed";
        public const string ELastActiveMode = "LastActiveMode";
        public const string EDalteviaExpanded = "DalteviaExpanded";
        public const string EODD = "ODDActive";
        public const string E1 = "E1";
        public const string E2 = "E2";
        public const string E3 = "E3";
        public const string E4 = "E4";
        public const string E5 = "E5";
        public const string E6 = "E6";
        public const string E7 = "E7";
        public const string E8 = "E8";
        public const string E9 = "E9";
        public const string E10 = "E10";
    }
}
