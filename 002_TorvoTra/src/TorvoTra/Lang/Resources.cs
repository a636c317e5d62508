namespace TorvoTra.Lang {

    /// <summary>
    ///   The settings screen's texts, tuning phrases, key and button names.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DalteviaInterface.src.TorvoTra.Lang.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string BrowseWav => ResourceManager.GetString("BrowseWav", Culture);

        internal static string ConfirmOpenSpeechTraining => ResourceManager.GetString("ConfirmOpenSpeechTraining", Culture);

        internal static string IncreaseCurrentValueBy1 => ResourceManager.GetString("IncreaseCurrentValueBy1", Culture);

        internal static string DecreaseCurrentValueBy1 => ResourceManager.GetString("DecreaseCurrentValueBy1", Culture);

        internal static string IncreaseCurrentValueBy50 => ResourceManager.GetString("IncreaseCurrentValueBy50", Culture);

        internal static string DecreaseCurrentValueBy50 => ResourceManager.GetString("DecreaseCurrentValueBy50", Culture);

        internal static string Dot_Mp3 => ResourceManager.GetString("Dot_Mp3", Culture);

        internal static string Dot_Wav => ResourceManager.GetString("Dot_Wav", Culture);

        internal static string Null => ResourceManager.GetString("Null", Culture);

        internal static string Offset => ResourceManager.GetString("Offset", Culture);

        internal static string Ok => ResourceManager.GetString("Ok", Culture);

        internal static string Joy1Error => ResourceManager.GetString("Joy1Error", Culture);

        internal static string Joy2Error => ResourceManager.GetString("Joy2Error", Culture);

        internal static string KeyCapsLockString => ResourceManager.GetString("KeyCapsLockString", Culture);

        internal static string KeyDeleteString => ResourceManager.GetString("KeyDeleteString", Culture);

        internal static string KeyHomeString => ResourceManager.GetString("KeyHomeString", Culture);

        internal static string NoNewButtons => ResourceManager.GetString("NoNewButtons", Culture);

        internal static string RecordKeysError => ResourceManager.GetString("RecordKeysError", Culture);

        internal static string TestMP3 => ResourceManager.GetString("TestMP3", Culture);

        internal static string UseOnlyFirstTime => ResourceManager.GetString("UseOnlyFirstTime", Culture);

        internal static string XBox360 => ResourceManager.GetString("XBox360", Culture);

        internal static string XBoxError => ResourceManager.GetString("XBoxError", Culture);

        internal static string String_Joy1NotConnected => ResourceManager.GetString("String_Joy1NotConnected", Culture);

        internal static string String_Joy2NoLongerConnected => ResourceManager.GetString("String_Joy2NoLongerConnected", Culture);

        internal static string String_XboxNoLongerConnected => ResourceManager.GetString("String_XboxNoLongerConnected", Culture);

        internal static string String_XboxA => ResourceManager.GetString("String_XboxA", Culture);

        internal static string String_XboxB => ResourceManager.GetString("String_XboxB", Culture);

        internal static string String_XboxX => ResourceManager.GetString("String_XboxX", Culture);

        internal static string String_XboxY => ResourceManager.GetString("String_XboxY", Culture);

        internal static string String_XboxBack => ResourceManager.GetString("String_XboxBack", Culture);

        internal static string String_XboxStart => ResourceManager.GetString("String_XboxStart", Culture);

        internal static string String_XboxUpDPad => ResourceManager.GetString("String_XboxUpDPad", Culture);

        internal static string String_XboxDownDPad => ResourceManager.GetString("String_XboxDownDPad", Culture);

        internal static string String_XboxLeftDPad => ResourceManager.GetString("String_XboxLeftDPad", Culture);

        internal static string String_XboxRightDPad => ResourceManager.GetString("String_XboxRightDPad", Culture);

        internal static string String_XboxLB => ResourceManager.GetString("String_XboxLB", Culture);

        internal static string String_XboxRB => ResourceManager.GetString("String_XboxRB", Culture);

        internal static string String_XboxLeftThumb => ResourceManager.GetString("String_XboxLeftThumb", Culture);

        internal static string String_XboxRightThumb => ResourceManager.GetString("String_XboxRightThumb", Culture);

        internal static string SetupDalteviaWizard_Window_Loaded_HelpText => ResourceManager.GetString("SetupDalteviaWizard_Window_Loaded_HelpText", Culture);

        internal static string SettingsViewModel_ShowInstructions_Help => ResourceManager.GetString("SettingsViewModel_ShowInstructions_Help", Culture);

        internal static string SettingsViewModel_ShowInstToggle_Help => ResourceManager.GetString("SettingsViewModel_ShowInstToggle_Help", Culture);

        internal static string SettingsViewModel_ActiveOnLaunchToggle_Help => ResourceManager.GetString("SettingsViewModel_ActiveOnLaunchToggle_Help", Culture);

        internal static string SettingsViewModel_CmdEditToggleIsChecked_Help => ResourceManager.GetString("SettingsViewModel_CmdEditToggleIsChecked_Help", Culture);

        internal static string SettingsViewModel_StbyEditToggleIsChecked_Help => ResourceManager.GetString("SettingsViewModel_StbyEditToggleIsChecked_Help", Culture);

        internal static string SettingsViewModel_CancelEditToggleIsChecked_Help => ResourceManager.GetString("SettingsViewModel_CancelEditToggleIsChecked_Help", Culture);

        internal static string SettingsViewModel_BrowseForGetRdyMp3_Help => ResourceManager.GetString("SettingsViewModel_BrowseForGetRdyMp3_Help", Culture);

        internal static string SettingsViewModel_BrowseForCancelMp3_Help => ResourceManager.GetString("SettingsViewModel_BrowseForCancelMp3_Help", Culture);

        internal static string SettingsViewModel_ESelectedGetReadyMp3_Help => ResourceManager.GetString("SettingsViewModel_ESelectedGetReadyMp3_Help", Culture);

        internal static string SettingsViewModel_ESelectedStandbyMp3_Help => ResourceManager.GetString("SettingsViewModel_ESelectedStandbyMp3_Help", Culture);

        internal static string SettingsViewModel_ESelectedCancelMp3_Help => ResourceManager.GetString("SettingsViewModel_ESelectedCancelMp3_Help", Culture);

        internal static string SettingsViewModel_DalteviaLevel_Help => ResourceManager.GetString("SettingsViewModel_DalteviaLevel_Help", Culture);

        internal static string SettingsViewModel_Execute_TestDalteviaVol_Help => ResourceManager.GetString("SettingsViewModel_Execute_TestDalteviaVol_Help", Culture);

        internal static string SettingsViewModel_ConfLevel_Help => ResourceManager.GetString("SettingsViewModel_ConfLevel_Help", Culture);

        internal static string SettingsViewModel_IncreaseConfidence_Help => ResourceManager.GetString("SettingsViewModel_IncreaseConfidence_Help", Culture);

        internal static string SettingsViewModel_IncreaseMicVolume_Help => ResourceManager.GetString("SettingsViewModel_IncreaseMicVolume_Help", Culture);

        internal static string SettingsViewModel_DecreaseMicVolume_Help => ResourceManager.GetString("SettingsViewModel_DecreaseMicVolume_Help", Culture);

        internal static string SettingsViewModel_Execute_ChangeInputDevice_Help => ResourceManager.GetString("SettingsViewModel_Execute_ChangeInputDevice_Help", Culture);

        internal static string SettingsViewModel_Execute_ChangeOutputDevice_Help => ResourceManager.GetString("SettingsViewModel_Execute_ChangeOutputDevice_Help", Culture);

        internal static string SettingsViewModel_USE_INPUT_DEVICE => ResourceManager.GetString("SettingsViewModel_USE_INPUT_DEVICE", Culture);

        internal static string SettingsViewModel_CHANGE_INPUT_DEVICE => ResourceManager.GetString("SettingsViewModel_CHANGE_INPUT_DEVICE", Culture);

        internal static string SettingsViewModel_CHANGE_OUTPUT_DEVICE => ResourceManager.GetString("SettingsViewModel_CHANGE_OUTPUT_DEVICE", Culture);

        internal static string SettingsViewModel_HTTCORPFC_HTTC => ResourceManager.GetString("SettingsViewModel_HTTCORPFC_HTTC", Culture);

        internal static string SettingsViewModel_HTTCORPFC_PFC => ResourceManager.GetString("SettingsViewModel_HTTCORPFC_PFC", Culture);

        internal static string SettingsViewModel_HTTCORPFC_HTTC_Help => ResourceManager.GetString("SettingsViewModel_HTTCORPFC_HTTC_Help", Culture);

        internal static string SettingsViewModel_HTTCORPFC_PFC_Help => ResourceManager.GetString("SettingsViewModel_HTTCORPFC_PFC_Help", Culture);

        internal static string SettingsViewModel_JoystickToggle_Help => ResourceManager.GetString("SettingsViewModel_JoystickToggle_Help", Culture);

        internal static string SettingsViewModel_JoymstickToggle_Help => ResourceManager.GetString("SettingsViewModel_JoymstickToggle_Help", Culture);

        internal static string SettingsViewModel_Execute_StartRecordJoystick_Help_Joystick => ResourceManager.GetString("SettingsViewModel_Execute_StartRecordJoystick_Help_Joystick", Culture);

        internal static string SettingsViewModel_Execute_StartRecordXbox_Help => ResourceManager.GetString("SettingsViewModel_Execute_StartRecordXbox_Help", Culture);

        internal static string SettingsViewModel_Execute_StartTuning_HelpText => ResourceManager.GetString("SettingsViewModel_Execute_StartTuning_HelpText", Culture);

        internal static string SettingsViewModel_Execute_StopTuning_Help => ResourceManager.GetString("SettingsViewModel_Execute_StopTuning_Help", Culture);

        internal static string SettingsViewModel_ODDToggle_Help => ResourceManager.GetString("SettingsViewModel_ODDToggle_Help", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_DalteviaPhone => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_DalteviaPhone", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_PhonDaltevia => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_PhonDaltevia", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_DalteviaHear => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_DalteviaHear", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_HearDaltevia => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_HearDaltevia", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_DalteviaHelp => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_DalteviaHelp", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_HelpDaltevia => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_HelpDaltevia", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_DalteviaLaugh => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_DalteviaLaugh", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_LaughDaltevia => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_LaughDaltevia", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_DalteviaGreet => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_DalteviaGreet", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_GreetDaltevia => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_GreetDaltevia", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_DalteviaThank => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_DalteviaThank", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_ThankDaltevia => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_ThankDaltevia", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_YouWelcome => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_YouWelcome", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_thanks => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_thanks", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_YouSure => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_YouSure", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_Sure => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_Sure", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_DalteviaTakeNote => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_DalteviaTakeNote", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_EmilysIdea => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_EmilysIdea", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_DalteviaSir => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_DalteviaSir", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_DalteviaYesSir => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_DalteviaYesSir", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_DalteviaMartini => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_DalteviaMartini", Culture);

        internal static string SettingsViewModel_StartTuningEngine_Choice_HTTCPFC => ResourceManager.GetString("SettingsViewModel_StartTuningEngine_Choice_HTTCPFC", Culture);
    }
}
