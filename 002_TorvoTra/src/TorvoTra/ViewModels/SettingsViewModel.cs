#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Speech.Recognition;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using TorvoTra.Dialogs.Alert;
using TorvoTra.ECORE;
using TorvoTra.Helpers;
using TorvoTra.Lang;
using TorvoTra.Services;
using InputManager;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using SharpDX;
using SharpDX.DirectInput;
using SharpDX.XInput;
using SimpleWPF.Dialog;
using SimpleWPF.Input;
using SimpleWPF.ViewModels;
using Keys = System.Windows.Forms.Keys;
using Path = System.IO.Path;

#endregion

namespace TorvoTra.ViewModels;

public class SettingsViewModel : NavigationViewModelBase
{
    /// <summary>
    /// Set true at the end of a successful StartTuningEngine and false by StopTuningEngine, so it
    /// is true only while the recognizer is listening.
    /// </summary>
    public bool IsListening = false;

    private WindowDialogService _windowDialogService;

    /// <summary>
    /// Created once in the constructor from KeyDown, and passed to KeyboardHook.KeyDown += and -=
    /// by the ListeningforKeys setter.
    /// </summary>
    private KeyboardHook.KeyDownEventHandler keyboardHookKeyDownEventHandler;

    /// <summary>
    /// Poll timers for the Joy1, Joy2 and Xbox capture. Each one is replaced by a new
    /// DispatcherTimer every time its ListeningFor* property becomes true, and stopped when that
    /// property becomes false.
    /// </summary>
    public DispatcherTimer Joy1PollTimer;

    public DispatcherTimer Joy2PollTimer;

    public DispatcherTimer XBoxPollTimer;

    /// <summary>
    /// Supplies the controller GUIDs and Joystick objects that GetControllerStatus scans.
    /// </summary>
    public JoystickHelper joystickHelper;
    private DialogService _dialogService;

    private DialogWindow _dialogWindow;
    /// <summary>
    /// One DirectInput instance, created with the view model, from which
    /// Execute_StartRecordJoystick builds each Joystick it acquires.
    /// </summary>
    private DirectInput _directInput = new();
    /// <summary>
    /// Created anew by each StartTuningEngine call and disposed by StopTuningEngine.
    /// </summary>
    private SpeechRecognitionEngine _recognizer;

    /// <summary>
    /// Mic level in percent; 0 to 100 maps onto the endpoint's scalar volume of 0.0 to 1.0.
    /// </summary>
    private int _micVol;
    private string _eSelectedInput;
    private string _eSelectedOutput;
    private MMDevice _eOutputDevice;
    private MMDevice _eInputDevice;
    private bool _isEnabledCBB1Rec;
    private bool _isEnabledCBB2Rec;
    private bool _isEnabledCBB3Rec;
    private int _volumeBarLevel;
    /// <summary>
    /// Backing fields of SilenceTimeout and SilenceTimeoutAmbig, mirrored as strings into
    /// E.Default.E1 and E.Default.E2.
    /// </summary>
    private int _e1;
    private int _e2;
    private string _confidenceWord;
    private bool _isAViewActive;
    private string _eVersion;
    private string _errorMessage;
    private bool _showErrorMessage;
    private string _keyPressed;
    private int _dalteviaLevel;
    private int _confLevel;
    private string _activateCmdText;
    private bool _cmdEditToggleIsChecked;
    private string _eSelectedGetReadyMp3;
    private string _standbyCmdText;
    private bool _stbyEditToggleIsChecked;
    private bool _cancelEditToggleIsChecked;
    private string _eSelectedStandbyMp3;
    private string _eSelectedCancelMp3;
    private string _cancelCmdText;
    private string _quietCmdText;
    private bool _activeOnLaunchToggle;
    private bool _showInstBarToggle;
    private bool _showSavingIndicator;
    private bool _oddToggle;
    private bool _showHTTCInst;
    private bool _showPFCInst;
    private bool _showCotrollerMessage;
    private bool _showHelpView;
    private bool _showInstructionsWarning;
    private bool _showPressKeyMessage;
    private bool _showFinalResult;
    private bool _showRepeatMessage;
    private bool _showNormalMessage;
    private bool _showStopTuningBtn;
    private bool _showStartTuningBtn;
    private bool _showODDOnText;
    private bool _showODDOffText;
    private bool _showBlueInfoBorder;
    private bool _showHTTCView;
    private bool _showConfidenceView;
    private bool _showHeadsetView;
    private bool _showGeneralView;
    private bool _showODDView;
    private string _helpContent;
    private bool _showHelp;
    private int _hTTCReleaseTime;
    private string _hTTCKey1;
    private string _hTTCKey2;
    private string _hTTCKey3;
    private string _pFCKey;
    private bool _showHTTCKey1RecBtn;
    private bool _showHTTCKey1StopBtn;
    private bool _showHTTCKey2RecBtn;
    private bool _showHTTCKey2StopBtn;
    private bool _showHTTCKey3RecBtn;
    private bool _showHTTCKey3StopBtn;
    private bool _showPFCKeyRecBtn;
    private bool _showPFCKeyStopBtn;
    private bool _showHTTCEnabled;
    private bool _showHTTCDisabled;
    private bool _showHTTCKeyGrid;
    private bool _showPFCKeyGrid;
    private bool _httcStatusToggle;
    private bool _httcToggle;
    private bool _pfcToggle;
    private bool _togglesEnabled;
    private bool _xBoxToggleEnabled;
    private bool _joy1ToggleEnabled;
    private bool _joy2ToggleEnabled;
    private bool _keyToggle;
    private bool _listeningforKeys;
    private bool _xBoxToggle;
    private bool _xBoxConnected;
    private string _lastXboxButton;
    private Controller _activeXboxController;
    private UserIndex _index;
    private bool _showXboxStopBtn;
    private bool _showXboxRecBtn;
    private bool _showXboxGrid;
    private bool _joy1Toggle;
    private bool _joy2Toggle;
    private bool _joy1Connected;
    private bool _joy2Connected;
    private string _joy1Button;
    private string _joy2Button;
    private Joystick _activeJoystick1;
    private Joystick _activeJoystick2;
    private int _joy1Index;
    private int _joy2Index;
    private bool _showJoy1Btn;
    private bool _showJoy2Btn;
    private bool _showJoystickStopBtn;
    private bool _showJoystickRecBtn;
    private bool _showJoystickGrid;
    /// <summary>
    /// Backs CBBReleaseTime, mirrored as text into E.Extras.EL3; it is 250 when EL3 is empty at
    /// load.
    /// </summary>
    private int _cBBReleaseTime;
    /// <summary>
    /// GUIDs from joystickHelper.GetGUIDs. Joy1Index and Joy2Index index into this list when a
    /// Joystick is opened.
    /// </summary>
    private List<Guid> _guidList;
    private bool _listeningForXBox;
    private bool _listeningForJoy1;
    private bool _listeningForJoy2;

    /// <summary>
    /// Raised by UpdateVolume with the endpoint's scalar level. The event is private, so only
    /// handlers attached inside this class receive it.
    /// </summary>
    private event EventHandler<VolumeEventArgs> VolumeChanged;

    public SettingsViewModel()
    {
        // Toggles start enabled. They are disabled only while an input binding is being captured,
        // and Execute_Save refuses to save while they are off.
        TogglesEnabled = true;

        Joy1Connected = false;
        Joy2Connected = false;
        XBoxConnected = false;


        // The dialog service is bound to this one DialogWindow and is reused by
        // Execute_OpenSpeechTraining.
        _dialogWindow = new DialogWindow();
        _dialogService = new DialogService(_dialogWindow);

        // LoadSettings runs through the property setters, so it also writes each loaded value back
        // to E.Default or E.Extras and sets the dependent Show* flags. It runs before
        // joystickHelper, the keyboard delegate, the dialog service and RecResults exist, and none
        // of the setters it triggers use them.
        LoadSettings();

        joystickHelper = new JoystickHelper();

        GUIDList = new List<Guid>();

        keyboardHookKeyDownEventHandler = KeyDown;


        _windowDialogService = new WindowDialogService();

        RecResults = new ObservableCollection<float>();


        // A finished setup (E.Default.SetDone) opens on the help panel; otherwise the general
        // panel opens first.
        if (E.Default.SetDone)
            ShowHelpView = true;
        else
            ShowGeneralView = true;

        // All three HTTC record buttons start enabled; a key capture disables them together until
        // its stop method runs.
        IsEnabledHTTC1Rec = true;
        IsEnabledHTTC2Rec = true;
        IsEnabledHTTC3Rec = true;

        ShowStartTuningBtn = true;

        ShowPressKeyMessage = false;
        ShowInstructionsWarning = false;
        ManualUpdateCommand = new RelayCommand(Execute_ManualUpdate);
        LaunchDiscordCommand = new RelayCommand(Execute_LaunchDiscord);
        LaunchDocsCommand = new RelayCommand(Execute_LaunchDocs);
        LaunchSupportCommand = new RelayCommand(Execute_LaunchSupport);
        LaunchWalkthroughCommand = new RelayCommand(Execute_LaunchWalkthrough);
        OpenSpeechTrainingCommand = new RelayCommand(Execute_OpenSpeechTraining);
        StartRecordXboxCommand = new RelayCommand(Execute_StartRecordXbox);
        StopRecordXboxCommand = new RelayCommand(Stop_StopRecordXbox);
        StartRecordJoystickCommand = new RelayCommand(Execute_StartRecordJoystick);
        StopRecordJoystickCommand = new RelayCommand(Stop_StopRecordJoystick);
        StartTuningCommand = new RelayCommand(Execute_StartTuning);
        StopTuningCommand = new RelayCommand(Execute_StopTuning);
        ShowGeneralCommand = new RelayCommand(Execute_ShowGeneral);
        ShowHTTCCommand = new RelayCommand(Execute_ShowHTTC);
        ShowHeadsetCommand = new RelayCommand(Execute_ShowHeadset);
        ShowConfCommand = new RelayCommand(Execute_ShowConfidence);
        ShowODDCommand = new RelayCommand(Execute_ShowODD);
        ShowHelpCommand = new RelayCommand(Execute_ShowHelp);
        BrowseForStnbyMp3Command = new RelayCommand(Execute_BrowseForStnbyMp3);
        BrowseForGetRdyMp3Command = new RelayCommand(Execute_BrowseForGetRdyMp3);
        BrowseForCancelMp3Command = new RelayCommand(Execute_BrowseForCancelMp3);
        SaveCommand = new RelayCommand(Execute_Save);
        IncreaseCBBRTLevelCommand = new AsyncCommand(IncreaseCBBRTLevel);
        DecreaseCBBRTLevelCommand = new AsyncCommand(DecreaseCBBRTLevel);
        IncreaseSilenceTimeoutCommand = new AsyncCommand(IncreaseSilenceTimeout);
        DecreaseSilenceTimeoutCommand = new AsyncCommand(DecreaseSilenceTimeout);
        IncreaseSilenceTimeoutAmbigCommand = new AsyncCommand(IncreaseSilenceTimeoutAmbig);
        DecreaseSilenceTimeoutAmbigCommand = new AsyncCommand(DecreaseSilenceTimeoutAmbig);
        IncreaseHTTCReleaseCommand = new AsyncCommand(IncreaseHTTCReleaseTime);
        DecreaseHTTCReleaseCommand = new AsyncCommand(DecreaseHTTCReleaseTime);
        IncreaseConfLevelCommand = new AsyncCommand(IncreaseConfidence);
        DecreaseConfLevelCommand = new AsyncCommand(DecreaseConfidence);
        IncreaseMicVolCommand = new AsyncCommand(IncreaseMicVolume);
        DecreaseMicVolCommand = new AsyncCommand(DecreaseMicVolume);
        IncreaseDalteviaLevelCommand = new AsyncCommand(IncreaseDalteviaLevel);
        DecreaseDalteviaLevelCommand = new AsyncCommand(DecreaseDalteviaLevel);
        ChangeInputDeviceCommand = new RelayCommand(Execute_ChangeInputDevice);
        ChangeOutputDeviceCommand = new RelayCommand(Execute_ChangeOutputDevice);
        StartRecordHTTCKey1Command = new RelayCommand(Execute_StartRecordHTTCKey1);
        StopRecordHTTCKey1Command = new RelayCommand(Start_StopRecordHTTCKey1);
        StartRecordHTTCKey2Command = new RelayCommand(Execute_StartRecordHTTCKey2);
        StopRecordHTTCKey2Command = new RelayCommand(Start_StopRecordHTTCKey2);
        StartRecordHTTCKey3Command = new RelayCommand(Execute_StartRecordHTTCKey3);
        StopRecordHTTCKey3Command = new RelayCommand(Start_StopRecordHTTCKey3);
        StartRecordPFCKeyCommand = new RelayCommand(Execute_StartRecordPFCKey);
        StopRecordPFCKeyCommand = new RelayCommand(Start_StopRecordPFCKey);
        TestDalteviaVolCommand = new RelayCommand(Execute_TestDalteviaVol);

        EVersion = E.Default.DalteviaVersion;
        // Runs last, so this setup help text replaces whatever HelpContent the setters in
        // LoadSettings left behind.
        HelpContent = String.Format(Resources.SetupDalteviaWizard_Window_Loaded_HelpText); //Setup Daltevia Help Text
    }

    private void LoadSettings()
    {
        // Assigned first because its setter sets HTTCToggle or PFCToggle from E.Default.HTTCMode,
        // and the checks below read those two flags. When HTTCStatus is true and no input source
        // toggle is on yet, the setter also turns KeyToggle on.
        HTTCStatusToggle = E.Default.HTTCStatus;
        LastXboxButton = E.Default.LastXboxButton;
        Joy1Button = E.Extras.EL1;
        Joy2Button = E.Extras.EL2;
        HTTCKey1 = E.Default.HTTCKey1;
        HTTCKey2 = E.Default.HTTCKey2;
        HTTCKey3 = E.Default.HTTCKey3;
        PFCKey = E.Default.PFCKey;

        // Keyboard input is switched on when the active mode has at least one key bound. With all
        // keys empty, KeyToggle keeps whatever the status setter gave it.
        if (HTTCToggle)
            if (HTTCKey1 != string.Empty || HTTCKey2 != string.Empty || HTTCKey3 != string.Empty)
                KeyToggle = true;

        if (PFCToggle)
            if (PFCKey != string.Empty)
                KeyToggle = true;

        // EL3 is stored as text and falls back to 250 when empty. Convert.ToInt32 returns 0 for a
        // null string and throws FormatException on non-numeric text.
        if (E.Extras.EL3 != string.Empty)
            CBBReleaseTime = Convert.ToInt32(E.Extras.EL3);
        else
            CBBReleaseTime = 250;

        // E1 and E2 are stored as text too. A null string gives 0; empty or non-numeric text
        // throws FormatException.
        SilenceTimeout = Convert.ToInt32(E.Default.E1);
        SilenceTimeoutAmbig = Convert.ToInt32(E.Default.E2);
        DalteviaLevel = E.Default.DalteviaVoiceVol;
        // Loaded before ActiveOnLaunchToggle. A true ODDActive forces E.Default.ActiveOnLoad to
        // true, so the ActiveOnLaunchToggle assignment below then reads true as well.
        ODDToggle = E.Default.ODDActive;
        HTTCReleaseTime = E.Default.HTTCReleaseTime;
        ConfLevel = E.Default.ConfLevel;
        ActivateCmdText = E.Default.RdyCmd;
        StandbyCmdText = E.Default.StbyCmd;
        ESelectedStandbyMp3 = E.Default.StbyCmdMp3;
        ESelectedGetReadyMp3 = E.Default.RdyCmdMp3;
        ActiveOnLaunchToggle = E.Default.ActiveOnLoad;
        CancelCmdText = E.Default.E4;
        ESelectedCancelMp3 = E.Default.E5;
        QuietCmdText = E.Default.E6;
        ShowInstBarToggle = E.Default.ShowInstructions;

        // ShowHelp follows the stored instruction flag. When the flag is on, HelpContent gets the
        // instruction text, which the constructor's final assignment later replaces.
        if (E.Default.ShowInstructions)
        {
            ShowHelp = true;
            HelpContent = Resources.SettingsViewModel_ShowInstructions_Help;
        }
        else
        {
            ShowHelp = false;
        }
    }

    /// <summary>
    /// Replaced by each GetControllerStatus call. Joy1Index and Joy2Index are positions in this
    /// collection.
    /// </summary>
    public ObservableCollection<Joystick> GameControllers { get; private set; }

    /// <summary>
    /// Confidences above 0.91 collected during a tuning run. The final phrase averages them, and
    /// Execute_StopTuning clears them.
    /// </summary>
    public ObservableCollection<float> RecResults { get; private set; }

    public IAsyncCommand IncreaseSilenceTimeoutAmbigCommand { get; private set; }

    public IAsyncCommand DecreaseSilenceTimeoutAmbigCommand { get; private set; }

    public IAsyncCommand IncreaseSilenceTimeoutCommand { get; private set; }

    public IAsyncCommand DecreaseSilenceTimeoutCommand { get; private set; }

    public ICommand ManualUpdateCommand { get; private set; }
    public ICommand LaunchDiscordCommand { get; private set; }
    public ICommand LaunchSupportCommand { get; private set; }
    public ICommand LaunchDocsCommand { get; private set; }
    public ICommand LaunchWalkthroughCommand { get; private set; }
    public ICommand OpenSpeechTrainingCommand { get; private set; }
    public ICommand StartRecordXboxCommand { get; private set; }
    public ICommand StopRecordXboxCommand { get; private set; }
    public ICommand StartRecordJoystickCommand { get; private set; }
    public ICommand StopRecordJoystickCommand { get; private set; }
    public ICommand StartTuningCommand { get; private set; }
    public ICommand StopTuningCommand { get; private set; }
    public ICommand SaveCommand { get; private set; }
    public IAsyncCommand IncreaseCBBRTLevelCommand { get; private set; }
    public IAsyncCommand DecreaseCBBRTLevelCommand { get; private set; }
    public IAsyncCommand IncreaseHTTCReleaseCommand { get; private set; }
    public IAsyncCommand DecreaseHTTCReleaseCommand { get; private set; }
    public IAsyncCommand IncreaseDalteviaLevelCommand { get; private set; }
    public IAsyncCommand DecreaseDalteviaLevelCommand { get; private set; }
    public IAsyncCommand IncreaseConfLevelCommand { get; private set; }
    public IAsyncCommand DecreaseConfLevelCommand { get; private set; }
    public IAsyncCommand IncreaseMicVolCommand { get; private set; }
    public IAsyncCommand DecreaseMicVolCommand { get; private set; }
    public ICommand TestDalteviaVolCommand { get; private set; }
    public ICommand ShowGeneralCommand { get; private set; }
    public ICommand ShowODDCommand { get; private set; }
    public ICommand ChangeInputDeviceCommand { get; private set; }
    public ICommand ChangeOutputDeviceCommand { get; private set; }
    public ICommand ShowHTTCCommand { get; private set; }
    public ICommand ShowHeadsetCommand { get; private set; }
    public ICommand ShowConfCommand { get; private set; }
    public ICommand ShowHelpCommand { get; private set; }
    public ICommand BrowseForGetRdyMp3Command { get; private set; }
    public ICommand BrowseForStnbyMp3Command { get; private set; }
    public ICommand BrowseForCancelMp3Command { get; private set; }

    public ICommand StopRecordHTTCKey1Command { get; private set; }
    public ICommand StartRecordHTTCKey1Command { get; private set; }
    public ICommand StartRecordHTTCKey2Command { get; private set; }
    public ICommand StopRecordHTTCKey2Command { get; private set; }
    public ICommand StartRecordHTTCKey3Command { get; private set; }
    public ICommand StopRecordHTTCKey3Command { get; private set; }
    public ICommand StartRecordPFCKeyCommand { get; private set; }
    public ICommand StopRecordPFCKeyCommand { get; private set; }
    
    // Mic volume
    public int MicVolume
    {
        get => _micVol;
        set
        {
            // Each change is stored in E.Default.MicVolume and pushed to the input endpoint.
            // ChangeMicLevel dereferences EInputDevice, so SetupAudio must have assigned it before
            // any change arrives.
            OnPropertyChanged(ref _micVol, value, nameof(MicVolume));
            E.Default.MicVolume = MicVolume;
            ChangeMicLevel();
        }
    }

    //Set Selected Input (Mic)
    public string ESelectedInput
    {
        get => _eSelectedInput;
        set
        {
            // Stores the device's friendly name in E.Default.LastAudioInput, not a device id.
            OnPropertyChanged(ref _eSelectedInput, value, nameof(ESelectedInput));
            E.Default.LastAudioInput = ESelectedInput;
        }
    }

    //Set Selected Output (Speaker)
    public string ESelectedOutput
    {
        get => _eSelectedOutput;
        set
        {
            // Stores the render device's friendly name in E.Default.LastAudioOutput.
            OnPropertyChanged(ref _eSelectedOutput, value, nameof(ESelectedOutput));
            E.Default.LastAudioOutput = ESelectedOutput;
        }
    }

    public MMDevice EOutputDevice
    {
        get => _eOutputDevice;
        set => OnPropertyChanged(ref _eOutputDevice, value, nameof(EOutputDevice));
    }

    public MMDevice EInputDevice
    {
        get => _eInputDevice;
        set => OnPropertyChanged(ref _eInputDevice, value, nameof(EInputDevice));
    }

    /// <summary>
    /// The three IsEnabledHTTC*Rec flags are cleared together when any HTTC key capture starts and
    /// set together when it stops, so only one key slot can be started at a time.
    /// </summary>
    public bool IsEnabledHTTC1Rec
    {
        get => _isEnabledCBB1Rec;

        set => OnPropertyChanged(ref _isEnabledCBB1Rec, value, nameof(IsEnabledHTTC1Rec));
    }

    public bool IsEnabledHTTC2Rec
    {
        get => _isEnabledCBB2Rec;

        set => OnPropertyChanged(ref _isEnabledCBB2Rec, value, nameof(IsEnabledHTTC2Rec));
    }

    public bool IsEnabledHTTC3Rec
    {
        get => _isEnabledCBB3Rec;

        set => OnPropertyChanged(ref _isEnabledCBB3Rec, value, nameof(IsEnabledHTTC3Rec));
    }

    public int VolumeBarLevel
    {
        get => _volumeBarLevel;
        set => OnPropertyChanged(ref _volumeBarLevel, value, nameof(VolumeBarLevel));
    }

    public int SilenceTimeout
    {
        get => _e1;
        set
        {
            // Stored as text in E.Default.E1 on every change. The step commands move it by 1
            // within 0 to 500.
            OnPropertyChanged(ref _e1, value, nameof(SilenceTimeout));
            E.Default.E1 = SilenceTimeout.ToString();
        }
    }

    public int SilenceTimeoutAmbig
    {
        get => _e2;
        set
        {
            // Stored as text in E.Default.E2 on every change. The step commands move it by 1
            // within 0 to 1000.
            OnPropertyChanged(ref _e2, value, nameof(SilenceTimeoutAmbig));
            E.Default.E2 = SilenceTimeoutAmbig.ToString();
        }
    }

    public string ConfidenceWord
    {
        get => _confidenceWord;

        set => OnPropertyChanged(ref _confidenceWord, value, nameof(ConfidenceWord));
    }

    public bool IsAViewActive
    {
        get => _isAViewActive;
        set
        {
            // Setting it true re-reads the default audio devices through SetupAudio; setting it
            // false changes nothing else.
            OnPropertyChanged(ref _isAViewActive, value, nameof(IsAViewActive));
            if (IsAViewActive)
                SetupAudio();
        }
    }

    public string EVersion
    {
        get => _eVersion;
        set => OnPropertyChanged(ref _eVersion, value, nameof(EVersion));
    }

    public string ErrorMessage
    {
        get => _errorMessage;
        set => OnPropertyChanged(ref _errorMessage, value, nameof(ErrorMessage));
    }

    public bool ShowErrorMessage
    {
        get => _showErrorMessage;
        set
        {
            // Showing an error hides the press-a-key prompt, so the error replaces that prompt
            // instead of sitting beside it.
            OnPropertyChanged(ref _showErrorMessage, value, nameof(ShowErrorMessage));
            if (ShowErrorMessage)
                ShowPressKeyMessage = false;
        }
    }

    public string KeyPressed
    {
        get => _keyPressed;
        set => OnPropertyChanged(ref _keyPressed, value, nameof(KeyPressed));
    }

    public int DalteviaLevel
    {
        get => _dalteviaLevel;
        set
        {
            // Each change stores the level in E.Default.DalteviaVoiceVol and shows its help text.
            // The step commands move it by 1 within 0 to 100.
            OnPropertyChanged(ref _dalteviaLevel, value, nameof(DalteviaLevel));
            E.Default.DalteviaVoiceVol = DalteviaLevel;
            HelpContent = Resources.SettingsViewModel_DalteviaLevel_Help;
        }
    }

    public int ConfLevel
    {
        get => _confLevel;
        set
        {
            // Stored in E.Default.ConfLevel. The step commands keep it between 80 and 96, while
            // the tuning result in _recognizer_SpeechRecognized assigns it directly.
            OnPropertyChanged(ref _confLevel, value, nameof(ConfLevel));
            E.Default.ConfLevel = ConfLevel;
            HelpContent = Resources.SettingsViewModel_ConfLevel_Help;
        }
    }

    public string ActivateCmdText
    {
        get => _activateCmdText;
        set
        {
            OnPropertyChanged(ref _activateCmdText, value, nameof(ActivateCmdText));
            // The field keeps whatever was typed, but only non-blank text reaches
            // E.Default.RdyCmd, trimmed. Clearing the box leaves the last stored command in place.
            if (!string.IsNullOrWhiteSpace(ActivateCmdText)) E.Default.RdyCmd = ActivateCmdText.Trim();
        }
    }

    public bool CmdEditToggleIsChecked
    {
        get => _cmdEditToggleIsChecked;
        set
        {
            OnPropertyChanged(ref _cmdEditToggleIsChecked, value, nameof(CmdEditToggleIsChecked));
            HelpContent = Resources.SettingsViewModel_CmdEditToggleIsChecked_Help;
        }
    }

    public string ESelectedGetReadyMp3
    {
        get => _eSelectedGetReadyMp3;
        set
        {
            OnPropertyChanged(ref _eSelectedGetReadyMp3, value, nameof(ESelectedGetReadyMp3));
            // Only a non-blank path is stored, and it is stored exactly as given, without
            // trimming.
            if (!string.IsNullOrWhiteSpace(ESelectedGetReadyMp3)) E.Default.RdyCmdMp3 = ESelectedGetReadyMp3;

            HelpContent = Resources.SettingsViewModel_ESelectedGetReadyMp3_Help;
        }
    }

    public string StandbyCmdText
    {
        get => _standbyCmdText;
        set
        {
            OnPropertyChanged(ref _standbyCmdText, value, nameof(StandbyCmdText));
            // Same rule as ActivateCmdText: only non-blank text is stored, trimmed, in
            // E.Default.StbyCmd.
            if (!string.IsNullOrWhiteSpace(StandbyCmdText)) E.Default.StbyCmd = StandbyCmdText.Trim();
        }
    }

    public bool StbyEditToggleIsChecked
    {
        get => _stbyEditToggleIsChecked;
        set
        {
            OnPropertyChanged(ref _stbyEditToggleIsChecked, value, nameof(StbyEditToggleIsChecked));
            HelpContent = Resources.SettingsViewModel_StbyEditToggleIsChecked_Help;
        }
    }

    public bool CancelEditToggleIsChecked
    {
        get => _cancelEditToggleIsChecked;
        set
        {
            OnPropertyChanged(ref _cancelEditToggleIsChecked, value, nameof(CancelEditToggleIsChecked));
            HelpContent = Resources.SettingsViewModel_CancelEditToggleIsChecked_Help;
        }
    }

    public string ESelectedStandbyMp3
    {
        get => _eSelectedStandbyMp3;
        set
        {
            OnPropertyChanged(ref _eSelectedStandbyMp3, value, nameof(ESelectedStandbyMp3));
            // Only a non-blank path reaches E.Default.StbyCmdMp3; the browse command sets this
            // after copying or converting the file.
            if (!string.IsNullOrWhiteSpace(ESelectedStandbyMp3)) E.Default.StbyCmdMp3 = ESelectedStandbyMp3;

            HelpContent = Resources.SettingsViewModel_ESelectedStandbyMp3_Help;
        }
    }

    public string ESelectedCancelMp3
    {
        get => _eSelectedCancelMp3;
        set
        {
            OnPropertyChanged(ref _eSelectedCancelMp3, value, nameof(ESelectedCancelMp3));
            // Only a non-blank path reaches E.Default.E5, untrimmed.
            if (!string.IsNullOrWhiteSpace(ESelectedCancelMp3)) E.Default.E5 = ESelectedCancelMp3;

            HelpContent = Resources.SettingsViewModel_ESelectedCancelMp3_Help;
        }
    }

    public string CancelCmdText
    {
        get => _cancelCmdText;
        set
        {
            OnPropertyChanged(ref _cancelCmdText, value, nameof(CancelCmdText));
            // Only non-blank text reaches E.Default.E4, trimmed; blank input keeps the previous
            // stored text.
            if (!string.IsNullOrWhiteSpace(CancelCmdText)) E.Default.E4 = CancelCmdText.Trim();
        }
    }

    public string QuietCmdText
    {
        get => _quietCmdText;
        set
        {
            OnPropertyChanged(ref _quietCmdText, value, nameof(QuietCmdText));
            // Only non-blank text reaches E.Default.E6, trimmed.
            if (!string.IsNullOrWhiteSpace(QuietCmdText)) E.Default.E6 = QuietCmdText.Trim();
        }
    }

    public bool ActiveOnLaunchToggle
    {
        get => _activeOnLaunchToggle;
        set
        {
            OnPropertyChanged(ref _activeOnLaunchToggle, value, nameof(ActiveOnLaunchToggle));
            // Mirrors the toggle into E.Default.ActiveOnLoad in both directions.
            if (ActiveOnLaunchToggle)
                E.Default.ActiveOnLoad = true;
            else
                E.Default.ActiveOnLoad = false;

            HelpContent = String.Format(Resources.SettingsViewModel_ActiveOnLaunchToggle_Help);
        }
    }

    public bool ShowInstBarToggle
    {
        get => _showInstBarToggle;
        set
        {
            OnPropertyChanged(ref _showInstBarToggle, value, nameof(ShowInstBarToggle));
            // Turning the bar on shows help and hides the warning. Turning it off hides help and
            // shows the warning instead. Both states are stored in E.Default.ShowInstructions.
            if (ShowInstBarToggle)
            {
                E.Default.ShowInstructions = true;
                ShowHelp = true;
                ShowInstructionsWarning = false;
            }
            else
            {
                E.Default.ShowInstructions = false;
                ShowHelp = false;
                ShowInstructionsWarning = true;
            }

            HelpContent = Resources.SettingsViewModel_ShowInstToggle_Help;
        }
    }

    public bool ShowSavingIndicator
    {
        get => _showSavingIndicator;
        set => OnPropertyChanged(ref _showSavingIndicator, value, nameof(ShowSavingIndicator));
    }


    //ODD
    public bool ODDToggle
    {
        get => _oddToggle;
        set
        {
            OnPropertyChanged(ref _oddToggle, value, nameof(ODDToggle));

            // Turning ODD on also forces the active-on-launch toggle and E.Default.ActiveOnLoad
            // on. Turning it off leaves ActiveOnLoad as it was, so launch activation must be
            // switched off separately.
            if (ODDToggle)
            {
                ActiveOnLaunchToggle = true;
                E.Default.ODDActive = true;
                E.Default.ActiveOnLoad = true;
                ShowODDOnText = true;
                ShowODDOffText = false;
            }
            else
            {
                E.Default.ODDActive = false;
                ShowODDOffText = true;
                ShowODDOnText = false;
            }

            HelpContent = Resources.SettingsViewModel_ODDToggle_Help;
        }
    }

    public bool ShowHTTCInst
    {
        get => _showHTTCInst;
        set => OnPropertyChanged(ref _showHTTCInst, value, nameof(ShowHTTCInst));
    }

    public bool ShowPFCInst
    {
        get => _showPFCInst;
        set => OnPropertyChanged(ref _showPFCInst, value, nameof(ShowPFCInst));
    }

    public bool ShowCotrollerMessage
    {
        get => _showCotrollerMessage;
        set => OnPropertyChanged(ref _showCotrollerMessage, value, nameof(ShowCotrollerMessage));
    }

    public bool ShowHelpView
    {
        get => _showHelpView;
        set => OnPropertyChanged(ref _showHelpView, value, nameof(ShowHelpView));
    }

    public bool ShowInstructionsWarning
    {
        get => _showInstructionsWarning;
        set => OnPropertyChanged(ref _showInstructionsWarning, value, nameof(ShowInstructionsWarning));
    }

    public bool ShowPressKeyMessage
    {
        get => _showPressKeyMessage;
        set => OnPropertyChanged(ref _showPressKeyMessage, value, nameof(ShowPressKeyMessage));
    }

    public bool ShowFinalResult
    {
        get => _showFinalResult;
        set => OnPropertyChanged(ref _showFinalResult, value, nameof(ShowFinalResult));
    }

    public bool ShowRepeatMessage
    {
        get => _showRepeatMessage;
        set => OnPropertyChanged(ref _showRepeatMessage, value, nameof(ShowRepeatMessage));
    }

    public bool ShowNormalMessage
    {
        get => _showNormalMessage;
        set => OnPropertyChanged(ref _showNormalMessage, value, nameof(ShowNormalMessage));
    }

    public bool ShowStopTuningBtn
    {
        get => _showStopTuningBtn;
        set => OnPropertyChanged(ref _showStopTuningBtn, value, nameof(ShowStopTuningBtn));
    }

    public bool ShowStartTuningBtn
    {
        get => _showStartTuningBtn;
        set => OnPropertyChanged(ref _showStartTuningBtn, value, nameof(ShowStartTuningBtn));
    }

    public bool ShowODDOnText
    {
        get => _showODDOnText;
        set => OnPropertyChanged(ref _showODDOnText, value, nameof(ShowODDOnText));
    }

    public bool ShowODDOffText
    {
        get => _showODDOffText;
        set => OnPropertyChanged(ref _showODDOffText, value, nameof(ShowODDOffText));
    }

    public bool ShowBlueInfoBorder
    {
        get => _showBlueInfoBorder;
        set => OnPropertyChanged(ref _showBlueInfoBorder, value, nameof(ShowBlueInfoBorder));
    }

    public bool ShowHTTCView
    {
        get => _showHTTCView;
        set => OnPropertyChanged(ref _showHTTCView, value, nameof(ShowHTTCView));
    }

    public bool ShowConfidenceView
    {
        get => _showConfidenceView;
        set => OnPropertyChanged(ref _showConfidenceView, value, nameof(ShowConfidenceView));
    }

    public bool ShowHeadsetView
    {
        get => _showHeadsetView;
        set => OnPropertyChanged(ref _showHeadsetView, value, nameof(ShowHeadsetView));
    }

    public bool ShowGeneralView
    {
        get => _showGeneralView;
        set => OnPropertyChanged(ref _showGeneralView, value, nameof(ShowGeneralView));
    }

    public bool ShowODDView
    {
        get => _showODDView;
        set => OnPropertyChanged(ref _showODDView, value, nameof(ShowODDView));
    }

    public string HelpContent
    {
        get => _helpContent;
        set => OnPropertyChanged(ref _helpContent, value, nameof(HelpContent));
    }

    public bool ShowHelp
    {
        get => _showHelp;
        set => OnPropertyChanged(ref _showHelp, value, nameof(ShowHelp));
    }


    public int HTTCReleaseTime
    {
        get => _hTTCReleaseTime;
        set
        {
            OnPropertyChanged(ref _hTTCReleaseTime, value, nameof(HTTCReleaseTime));
            E.Default.HTTCReleaseTime = HTTCReleaseTime;
        }
    }

    public string HTTCKey1
    {
        get => _hTTCKey1;
        set
        {
            OnPropertyChanged(ref _hTTCKey1, value, nameof(HTTCKey1));
            // An empty string means no key is bound. The delete key during capture sets this empty
            // value; any other captured key stores its Keys name.
            E.Default.HTTCKey1 = HTTCKey1;
        }
    }

    public string HTTCKey2
    {
        get => _hTTCKey2;
        set
        {
            OnPropertyChanged(ref _hTTCKey2, value, nameof(HTTCKey2));
            E.Default.HTTCKey2 = HTTCKey2;
        }
    }

    public string HTTCKey3
    {
        get => _hTTCKey3;
        set
        {
            OnPropertyChanged(ref _hTTCKey3, value, nameof(HTTCKey3));
            E.Default.HTTCKey3 = HTTCKey3;
        }
    }

    public string PFCKey
    {
        get => _pFCKey;
        set
        {
            OnPropertyChanged(ref _pFCKey, value, nameof(PFCKey));
            // Empty means unbound, as with the HTTC keys. LoadSettings and Execute_Save test it
            // against string.Empty.
            E.Default.PFCKey = PFCKey;
        }
    }

    public bool ShowHTTCKey1RecBtn
    {
        get => _showHTTCKey1RecBtn;
        set => OnPropertyChanged(ref _showHTTCKey1RecBtn, value, nameof(ShowHTTCKey1RecBtn));
    }

    public bool ShowHTTCKey1StopBtn
    {
        get => _showHTTCKey1StopBtn;
        set => OnPropertyChanged(ref _showHTTCKey1StopBtn, value, nameof(ShowHTTCKey1StopBtn));
    }

    public bool ShowHTTCKey2RecBtn
    {
        get => _showHTTCKey2RecBtn;
        set => OnPropertyChanged(ref _showHTTCKey2RecBtn, value, nameof(ShowHTTCKey2RecBtn));
    }

    public bool ShowHTTCKey2StopBtn
    {
        get => _showHTTCKey2StopBtn;
        set => OnPropertyChanged(ref _showHTTCKey2StopBtn, value, nameof(ShowHTTCKey2StopBtn));
    }

    public bool ShowHTTCKey3RecBtn
    {
        get => _showHTTCKey3RecBtn;
        set => OnPropertyChanged(ref _showHTTCKey3RecBtn, value, nameof(ShowHTTCKey3RecBtn));
    }

    public bool ShowHTTCKey3StopBtn
    {
        get => _showHTTCKey3StopBtn;
        set => OnPropertyChanged(ref _showHTTCKey3StopBtn, value, nameof(ShowHTTCKey3StopBtn));
    }

    public bool ShowPFCKeyRecBtn
    {
        get => _showPFCKeyRecBtn;
        set => OnPropertyChanged(ref _showPFCKeyRecBtn, value, nameof(ShowPFCKeyRecBtn));
    }

    public bool ShowPFCKeyStopBtn
    {
        get => _showPFCKeyStopBtn;
        set => OnPropertyChanged(ref _showPFCKeyStopBtn, value, nameof(ShowPFCKeyStopBtn));
    }

    public bool ShowHTTCEnabled
    {
        get => _showHTTCEnabled;
        set => OnPropertyChanged(ref _showHTTCEnabled, value, nameof(ShowHTTCEnabled));
    }

    public bool ShowHTTCDisabled
    {
        get => _showHTTCDisabled;
        set => OnPropertyChanged(ref _showHTTCDisabled, value, nameof(ShowHTTCDisabled));
    }

    public bool ShowHTTCKeyGrid
    {
        get => _showHTTCKeyGrid;
        set => OnPropertyChanged(ref _showHTTCKeyGrid, value, nameof(ShowHTTCKeyGrid));
    }

    public bool ShowPFCKeyGrid
    {
        get => _showPFCKeyGrid;
        set => OnPropertyChanged(ref _showPFCKeyGrid, value, nameof(ShowPFCKeyGrid));
    }

    public bool HTTCStatusToggle
    {
        get => _httcStatusToggle;
        set
        {
            OnPropertyChanged(ref _httcStatusToggle, value, nameof(HTTCStatusToggle));
            // The mode is chosen by comparing E.Default.HTTCMode with two resource strings. A
            // stored mode matching neither leaves HTTCToggle and PFCToggle as they were.
            if (HTTCStatusToggle)
            {
                if (E.Default.HTTCMode == Resources.SettingsViewModel_HTTCORPFC_HTTC) HTTCToggle = true;
                if (E.Default.HTTCMode == Resources.SettingsViewModel_HTTCORPFC_PFC) PFCToggle = true;
                // Makes sure at least one input source is on: with none of the four source toggles
                // set, keyboard input is chosen.
                if (!(KeyToggle || XBoxToggle || Joy1Toggle || Joy2Toggle)) KeyToggle = true;
                E.Default.HTTCStatus = true;
                ShowHTTCDisabled = false;
                ShowHTTCEnabled = true;
            }
            else
            {
                // Turning off hides the mode instructions and any error and clears HelpContent.
                // The mode and bindings in E.Default stay untouched.
                E.Default.HTTCStatus = false;
                ShowHTTCDisabled = true;
                ShowHTTCEnabled = false;
                ShowErrorMessage = false;
                HelpContent = string.Empty;
                ShowHTTCInst = false;
                ShowPFCInst = false;
            }
        }
    }

    public bool HTTCToggle
    {
        get => _httcToggle;
        set
        {
            OnPropertyChanged(ref _httcToggle, value, nameof(HTTCToggle));
            if (HTTCToggle)
            {
                // HTTC and PFC exclude each other: turning one on turns the other off, and that
                // toggle's false branch hides its own instructions and grid.
                PFCToggle = false;
                ShowErrorMessage = false;
                ShowHTTCInst = true;
                ShowPFCInst = false;
                // The source checks run in the order keyboard, Xbox, joystick, and each one hides
                // the other grids. When several sources are on, the last matching check decides
                // which grid stays visible: with KeyToggle and XBoxToggle both true, the Xbox grid
                // is shown.
                if (KeyToggle)
                {
                    ShowHTTCKeyGrid = true;
                    ShowHTTCKey1RecBtn = true;
                    ShowHTTCKey2RecBtn = true;
                    ShowHTTCKey3RecBtn = true;
                    ShowPFCKeyGrid = false;
                    ShowXboxGrid = false;
                    ShowJoystickGrid = false;
                }
                if (XBoxToggle)
                {
                    ShowXboxGrid = true;
                    ShowHTTCKeyGrid = false;
                    ShowPFCKeyGrid = false;
                    ShowJoystickGrid = false;
                }
                if (Joy1Toggle || Joy2Toggle)
                {
                    ShowJoystickGrid = true;
                    ShowHTTCKeyGrid = false;
                    ShowXboxGrid = false;
                    ShowPFCKeyGrid = false;
                }
                // The mode text is stored so that HTTCStatusToggle can pick the same mode on the
                // next load.
                E.Default.HTTCMode = Resources.SettingsViewModel_HTTCORPFC_HTTC;
                HelpContent = string.Format(Resources.SettingsViewModel_HTTCORPFC_HTTC_Help);
            }
            else
            {
                ShowHTTCInst = false;
                ShowHTTCKeyGrid = false;
            }
        }
    }

    public bool PFCToggle
    {
        get => _pfcToggle;
        set
        {
            OnPropertyChanged(ref _pfcToggle, value, nameof(PFCToggle));
            if (PFCToggle)
            {
                // Mirror of HTTCToggle for the single-key PFC mode. It sets the PFC record button
                // and stores the PFC mode text before checking the sources in the same keyboard,
                // Xbox, joystick order.
                HTTCToggle = false;
                ShowErrorMessage = false;
                ShowHTTCInst = false;
                ShowPFCInst = true;
                ShowHTTCKeyGrid = false;
                ShowPFCKeyRecBtn = true;
                E.Default.HTTCMode = Resources.SettingsViewModel_HTTCORPFC_PFC;
                HelpContent = string.Format(Resources.SettingsViewModel_HTTCORPFC_PFC_Help);
                if (KeyToggle)
                {
                    ShowPFCKeyGrid = true;
                    ShowHTTCKeyGrid = false;
                    ShowXboxGrid = false;
                    ShowJoystickGrid = false;
                }
                if (XBoxToggle)
                {
                    ShowXboxGrid = true;
                    ShowHTTCKeyGrid = false;
                    ShowPFCKeyGrid = false;
                    ShowJoystickGrid = false;
                }
                if (Joy1Toggle || Joy2Toggle)
                {
                    ShowJoystickGrid = true;
                    ShowHTTCKeyGrid = false;
                    ShowXboxGrid = false;
                    ShowPFCKeyGrid = false;
                }
            }
            else
            {
                // Turning PFC off hides only its own instructions and grid.
                ShowPFCInst = false;
                ShowPFCKeyGrid = false;
            }
        }
    }

    public bool TogglesEnabled
    {
        get => _togglesEnabled;
        set => OnPropertyChanged(ref _togglesEnabled, value, nameof(TogglesEnabled));
    }

    public bool XBoxToggleEnabled
    {
        get => _xBoxToggleEnabled;
        set => OnPropertyChanged(ref _xBoxToggleEnabled, value, nameof(XBoxToggleEnabled));
    }

    public bool Joy1ToggleEnabled
    {
        get => _joy1ToggleEnabled;
        set => OnPropertyChanged(ref _joy1ToggleEnabled, value, nameof(Joy1ToggleEnabled));
    }

    public bool Joy2ToggleEnabled
    {
        get => _joy2ToggleEnabled;
        set => OnPropertyChanged(ref _joy2ToggleEnabled, value, nameof(Joy2ToggleEnabled));
    }

    public bool KeyToggle
    {
        get => _keyToggle;
        set
        {
            OnPropertyChanged(ref _keyToggle, value, nameof(KeyToggle));
            // Only the true branch acts. Turning keyboard input off leaves the key grids as they
            // are until another toggle hides them.
            if (KeyToggle)
            {
                ShowErrorMessage = false;
                if (HTTCToggle)
                {
                    ShowHTTCKeyGrid = true;
                    ShowPFCKeyGrid = false;
                    ShowHTTCKey1RecBtn = true;
                    ShowHTTCKey2RecBtn = true;
                    ShowHTTCKey3RecBtn = true;
                    ShowJoystickGrid = false;
                    ShowXboxGrid = false;
                }
                if (PFCToggle)
                {
                    ShowHTTCKeyGrid = false;
                    ShowPFCKeyGrid = true;
                    ShowPFCKeyRecBtn = true;
                    ShowJoystickGrid = false;
                    ShowXboxGrid = false;
                }
            }
        }
    }

    public bool ListeningforKeys
    {
        get => _listeningforKeys;
        set
        {
            OnPropertyChanged(ref _listeningforKeys, value, nameof(ListeningforKeys));
            // Each true adds the handler and installs the hook; each false uninstalls the hook and
            // removes the handler once. Trues and falses must therefore alternate, or KeyDown runs
            // more than once per key.
            if (ListeningforKeys)
            {
                KeyboardHook.KeyDown += keyboardHookKeyDownEventHandler;
                KeyboardHook.InstallHook();
            }
            else
            {
                KeyboardHook.UninstallHook();
                KeyboardHook.KeyDown -= keyboardHookKeyDownEventHandler;
            }
        }
    }

    public bool XBoxToggle
    {
        get => _xBoxToggle;
        set
        {
            OnPropertyChanged(ref _xBoxToggle, value, nameof(XBoxToggle));
            // Only the true branch acts. The controller is always opened at XInput user index One.
            // With no Xbox controller detected, the toggle stays on but only the error is shown
            // and the Xbox grid is hidden.
            if (XBoxToggle)
            {
                if (XBoxConnected)
                {
                    Index = UserIndex.One;
                    ActiveXboxController = new Controller(Index);
                    ShowErrorMessage = false;
                    ShowXboxGrid = true;
                    ShowXboxRecBtn = true;
                    ShowHTTCKeyGrid = false;
                    ShowPFCKeyGrid = false;
                    ShowJoystickGrid = false;
                }
                else
                {
                    ErrorMessage = Resources.XBoxError;
                    ShowErrorMessage = true;
                    ShowXboxGrid = false;
                    ShowXboxRecBtn = false;
                }
            }
        }
    }

    public bool XBoxConnected
    {
        get => _xBoxConnected;
        set
        {
            OnPropertyChanged(ref _xBoxConnected, value, nameof(XBoxConnected));
            // XBoxToggleEnabled follows the detection flag that GetControllerStatus sets.
            if (XBoxConnected)
                XBoxToggleEnabled = true;
            else
                XBoxToggleEnabled = false;
        }
    }

    public string LastXboxButton
    {
        get => _lastXboxButton;
        set
        {
            OnPropertyChanged(ref _lastXboxButton, value, nameof(LastXboxButton));
            // Stored in E.Default.LastXboxButton as the resource text of the pressed button; empty
            // means unbound.
            E.Default.LastXboxButton = LastXboxButton;
        }
    }

    public Controller ActiveXboxController
    {
        get => _activeXboxController;
        set => OnPropertyChanged(ref _activeXboxController, value, nameof(ActiveXboxController));
    }

    public UserIndex Index
    {
        get => _index;
        set => OnPropertyChanged(ref _index, value, nameof(Index));
    }

    public bool ShowXboxStopBtn
    {
        get => _showXboxStopBtn;
        set => OnPropertyChanged(ref _showXboxStopBtn, value, nameof(ShowXboxStopBtn));
    }

    public bool ShowXboxRecBtn
    {
        get => _showXboxRecBtn;
        set => OnPropertyChanged(ref _showXboxRecBtn, value, nameof(ShowXboxRecBtn));
    }

    public bool ShowXboxGrid
    {
        get => _showXboxGrid;
        set => OnPropertyChanged(ref _showXboxGrid, value, nameof(ShowXboxGrid));
    }

    public bool Joy1Toggle
    {
        get => _joy1Toggle;
        set
        {
            OnPropertyChanged(ref _joy1Toggle, value, nameof(Joy1Toggle));
            // With Joy1 detected, this shows the joystick grid with the Joy1 button and hides the
            // key and Xbox grids. Otherwise it shows the Joy1 error; the toggle itself stays on.
            if (Joy1Toggle)
            {
                if (Joy1Connected)
                {
                    ShowErrorMessage = false;
                    ShowJoystickGrid = true;
                    ShowJoy1Btn = true;
                    ShowJoystickRecBtn = true;
                    ShowXboxGrid = false;
                    ShowHTTCKeyGrid = false;
                    ShowPFCKeyGrid = false;
                    HelpContent = string.Format(Resources.SettingsViewModel_JoymstickToggle_Help);
                }
                else
                {
                    ErrorMessage = Resources.Joy1Error;
                    ShowErrorMessage = true;
                    ShowJoystickGrid = false;
                    ShowJoy1Btn = false;
                    ShowJoystickRecBtn = false;
                }
            }
        }
    }

    public bool Joy2Toggle
    {
        get => _joy2Toggle;
        set
        {
            OnPropertyChanged(ref _joy2Toggle, value, nameof(Joy2Toggle));
            // Same as Joy1Toggle for the second stick, and it also hides the Joy1 button so only
            // one stick's binding is shown.
            if (Joy2Toggle)
            {
                if (Joy2Connected)
                {
                    ShowErrorMessage = false;
                    ShowJoystickGrid = true;
                    ShowJoy2Btn = true;
                    ShowJoy1Btn = false;
                    ShowJoystickRecBtn = true;
                    ShowXboxGrid = false;
                    ShowHTTCKeyGrid = false;
                    ShowPFCKeyGrid = false;
                    HelpContent = string.Format(Resources.SettingsViewModel_JoystickToggle_Help);
                }
                else
                {
                    ErrorMessage = Resources.Joy2Error;
                    ShowErrorMessage = true;
                    ShowJoystickGrid = false;
                    ShowJoy2Btn = false;
                    ShowJoystickRecBtn = false;
                }
            }
        }
    }

    public bool Joy1Connected
    {
        get => _joy1Connected;
        set
        {
            OnPropertyChanged(ref _joy1Connected, value, nameof(Joy1Connected));
            // Joy1ToggleEnabled follows detection, so a stick that is not found cannot be
            // selected.
            if (Joy1Connected)
                Joy1ToggleEnabled = true;
            else
                Joy1ToggleEnabled = false;
        }
    }

    public bool Joy2Connected
    {
        get => _joy2Connected;
        set
        {
            OnPropertyChanged(ref _joy2Connected, value, nameof(Joy2Connected));
            if (Joy2Connected)
                Joy2ToggleEnabled = true;
            else
                Joy2ToggleEnabled = false;
        }
    }

    public string Joy1Button
    {
        get => _joy1Button;
        set
        {
            OnPropertyChanged(ref _joy1Button, value, nameof(Joy1Button));
            // Stored in E.Extras.EL1 as the DirectInput offset name of the pressed button; empty
            // means unbound.
            E.Extras.EL1 = Joy1Button;
        }
    }

    public string Joy2Button
    {
        get => _joy2Button;
        set
        {
            OnPropertyChanged(ref _joy2Button, value, nameof(Joy2Button));
            // Stored in E.Extras.EL2, with the same form as Joy1Button.
            E.Extras.EL2 = Joy2Button;
        }
    }

    public Joystick ActiveJoystick1
    {
        get => _activeJoystick1;
        set => OnPropertyChanged(ref _activeJoystick1, value, nameof(ActiveJoystick1));
    }

    public Joystick ActiveJoystick2
    {
        get => _activeJoystick2;
        set => OnPropertyChanged(ref _activeJoystick2, value, nameof(ActiveJoystick2));
    }

    public int Joy1Index
    {
        get => _joy1Index;
        set => OnPropertyChanged(ref _joy1Index, value, nameof(Joy1Index));
    }

    public int Joy2Index
    {
        get => _joy2Index;
        set => OnPropertyChanged(ref _joy2Index, value, nameof(Joy2Index));
    }

    public bool ShowJoy1Btn
    {
        get => _showJoy1Btn;
        set => OnPropertyChanged(ref _showJoy1Btn, value, nameof(ShowJoy1Btn));
    }

    public bool ShowJoy2Btn
    {
        get => _showJoy2Btn;
        set => OnPropertyChanged(ref _showJoy2Btn, value, nameof(ShowJoy2Btn));
    }

    public bool ShowJoystickStopBtn
    {
        get => _showJoystickStopBtn;

        set => OnPropertyChanged(ref _showJoystickStopBtn, value, nameof(ShowJoystickStopBtn));
    }

    public bool ShowJoystickRecBtn
    {
        get => _showJoystickRecBtn;

        set => OnPropertyChanged(ref _showJoystickRecBtn, value, nameof(ShowJoystickRecBtn));
    }

    public bool ShowJoystickGrid
    {
        get => _showJoystickGrid;

        set => OnPropertyChanged(ref _showJoystickGrid, value, nameof(ShowJoystickGrid));
    }

    public int CBBReleaseTime
    {
        get => _cBBReleaseTime;

        set
        {
            // Stored as decimal text in E.Extras.EL3, which LoadSettings parses back with
            // Convert.ToInt32.
            OnPropertyChanged(ref _cBBReleaseTime, value, nameof(CBBReleaseTime));
            E.Extras.EL3 = CBBReleaseTime.ToString();
        }
    }

    public List<Guid> GUIDList
    {
        get => _guidList;

        set => OnPropertyChanged(ref _guidList, value, nameof(GUIDList));
    }

    public bool ListeningForXBox
    {
        get => _listeningForXBox;

        set
        {
            OnPropertyChanged(ref _listeningForXBox, value, nameof(ListeningForXBox));
            // Each true creates and starts a new 100 ms DispatcherTimer whose Tick runs
            // GetXboxButtons on the dispatcher thread. False stops the current timer, which must
            // already exist.
            if (ListeningForXBox)
            {
                XBoxPollTimer = new DispatcherTimer();
                XBoxPollTimer.Interval = TimeSpan.FromMilliseconds(100);
                XBoxPollTimer.Tick += XBoxPollTimer_Tick;
                XBoxPollTimer.Start();
            }
            else
            {
                XBoxPollTimer.Stop();
            }
        }
    }

    public bool ListeningForJoy1
    {
        get => _listeningForJoy1;

        set
        {
            OnPropertyChanged(ref _listeningForJoy1, value, nameof(ListeningForJoy1));
            // Same pattern for the first joystick: a new 100 ms timer per capture, with ticks
            // running GetJoy1Buttons.
            if (ListeningForJoy1)
            {
                Joy1PollTimer = new DispatcherTimer();
                Joy1PollTimer.Interval = TimeSpan.FromMilliseconds(100);
                Joy1PollTimer.Tick += Joy1PollTimer_Tick;
                Joy1PollTimer.Start();
            }
            else
            {
                Joy1PollTimer.Stop();
            }
        }
    }

    public bool ListeningForJoy2
    {
        get => _listeningForJoy2;

        set
        {
            OnPropertyChanged(ref _listeningForJoy2, value, nameof(ListeningForJoy2));
            if (ListeningForJoy2)
            {
                Joy2PollTimer = new DispatcherTimer();
                Joy2PollTimer.Interval = TimeSpan.FromMilliseconds(100);
                Joy2PollTimer.Tick += Joy2PollTimer_Tick;
                Joy2PollTimer.Start();
            }
            else
            {
                // Unlike the other two setters, the false branch here tolerates a timer that was
                // never created.
                Joy2PollTimer?.Stop();
            }
        }
    }

    //Begin General Events

    private async Task IncreaseCBBRTLevel(object parameter)
    {
        // Lowers CBBReleaseTime by 50 while it is above 50. From 250 it reaches 50 in four presses
        // (200, 150, 100, 50); from 75 it goes to 25 and then stops.
        if (CBBReleaseTime > 50)
        {
            await Task.Delay(2);
            CBBReleaseTime -= 50;
            HelpContent = String.Format(Resources.IncreaseCurrentValueBy50);
        }
    }

    private async Task DecreaseCBBRTLevel(object parameter)
    {
        // Raises CBBReleaseTime by 50 while it is below 5000; 4950 reaches 5000 and then the
        // command does nothing.
        if (CBBReleaseTime < 5000)
        {
            await Task.Delay(2);
            CBBReleaseTime += 50;
            HelpContent = String.Format(Resources.DecreaseCurrentValueBy50);
        }
    }

    private async Task IncreaseSilenceTimeout(object parameter)
    {
        // Lowers SilenceTimeout by 1 while it is above 0, so it stops at 0. Each step goes through
        // the setter and is stored in E.Default.E1.
        if (SilenceTimeout > 0)
        {
            await Task.Delay(2);
            SilenceTimeout -= 1;
            HelpContent = String.Format(Resources.DecreaseCurrentValueBy1);
        }
    }


    private async Task DecreaseSilenceTimeout(object parameter)
    {
        // Raises SilenceTimeout by 1 while it is below 500.
        if (SilenceTimeout < 500)
        {
            await Task.Delay(2);
            SilenceTimeout += 1;
            HelpContent = String.Format(Resources.IncreaseCurrentValueBy1);
        }
    }


    private async Task IncreaseSilenceTimeoutAmbig(object parameter)
    {
        // Lowers SilenceTimeoutAmbig by 1 while it is above 0.
        if (SilenceTimeoutAmbig > 0)
        {
            await Task.Delay(2);
            SilenceTimeoutAmbig -= 1;
            HelpContent = String.Format(Resources.DecreaseCurrentValueBy1);
        }
    }

    private async Task DecreaseSilenceTimeoutAmbig(object parameter)
    {
        // Raises SilenceTimeoutAmbig by 1 while it is below 1000.
        if (SilenceTimeoutAmbig < 1000)
        {
            await Task.Delay(2);
            SilenceTimeoutAmbig += 1;
            HelpContent = String.Format(Resources.IncreaseCurrentValueBy1);
        }
    }

    private async Task IncreaseMicVolume(object parameter)
    {
        // Lowers MicVolume by 1 while it is above 50. Each step goes through the MicVolume setter,
        // so the endpoint changes at once: 61 becomes 60 and sets the scalar to 0.6.
        if (MicVolume > 50)
        {
            await Task.Delay(2);
            MicVolume -= 1;
            HelpContent = Resources.SettingsViewModel_IncreaseMicVolume_Help;
        }
    }


    private async Task DecreaseMicVolume(object parameter)
    {
        // Raises MicVolume by 1 while it is below 90, so 90 is the highest level these commands
        // reach.
        if (MicVolume < 90)
        {
            await Task.Delay(2);
            MicVolume += 1;
            HelpContent = Resources.SettingsViewModel_DecreaseMicVolume_Help;
        }
    }


    private async Task IncreaseDalteviaLevel(object parameter)
    {
        // Lowers DalteviaLevel by 1 while it is above 0.
        if (DalteviaLevel > 0)
        {
            await Task.Delay(2);
            DalteviaLevel -= 1;
        }
    }


    private async Task DecreaseDalteviaLevel(object parameter)
    {
        // Raises DalteviaLevel by 1 while it is below 100.
        if (DalteviaLevel < 100)
        {
            await Task.Delay(2);
            DalteviaLevel += 1;
        }
    }


    private async Task IncreaseHTTCReleaseTime(object parameter)
    {
        // Lowers HTTCReleaseTime by 50 while it is above 50; a stored value that is not a multiple
        // of 50 keeps its remainder, so 120 goes to 70 and then 20.
        if (HTTCReleaseTime > 50)
        {
            await Task.Delay(2);
            HTTCReleaseTime -= 50;
        }
    }

    private async Task DecreaseHTTCReleaseTime(object parameter)
    {
        // Raises HTTCReleaseTime by 50 while it is below 5000.
        if (HTTCReleaseTime < 5000)
        {
            await Task.Delay(2);
            HTTCReleaseTime += 50;
        }
    }


    private async Task IncreaseConfidence(object parameter)
    {
        // Raises ConfLevel by 1 while it is below 96. The second HelpContent assignment is the one
        // left showing.
        if (ConfLevel < 96)
        {
            await Task.Delay(2);
            ConfLevel += 1;
            HelpContent = Resources.SettingsViewModel_IncreaseConfidence_Help;
            HelpContent = String.Format(Resources.IncreaseCurrentValueBy1);
        }
    }

    private async Task DecreaseConfidence(object parameter)
    {
        // Lowers ConfLevel by 1 while it is above 80.
        if (ConfLevel > 80)
        {
            await Task.Delay(2);
            ConfLevel -= 1;
            HelpContent = String.Format(Resources.DecreaseCurrentValueBy1);
        }
    }

    private void Execute_ManualUpdate()
    {
        Start.ManualUpdate();
    }

    private void Execute_LaunchSupport()
    {
        Start.LaunchSupport();
    }

    private void Execute_LaunchDocs()
    {
        Start.LaunchDocs();
    }

    private void Execute_LaunchDiscord()
    {
        Start.LaunchDiscord();
    }

    private void Execute_LaunchWalkthrough()
    {
        Start.LaunchWalkthrough();
    }

    private void Execute_StartTuning()
    {
        // Starts the engine first, then shows the stop button and the first phrase to say. The
        // prompt is the first entry of the grammar, and each accepted phrase advances it.
        StartTuningEngine();
        ShowStopTuningBtn = true;
        ShowStartTuningBtn = false;
        ShowNormalMessage = true;
        ShowFinalResult = false;
        ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaPhone;
        HelpContent = Resources.SettingsViewModel_Execute_StartTuning_HelpText;
    }

    private void Execute_StopTuning()
    {
        // Stops recognition, discards the collected confidences and calls E.Default.SaveESettings,
        // which picks up the ConfLevel a completed run has just set.
        StopTuningEngine();
        ShowStopTuningBtn = false;
        ShowStartTuningBtn = true;
        ShowNormalMessage = false;
        RecResults.Clear();
        ShowFinalResult = true;
        E.Default.SaveESettings();
        HelpContent = String.Format(Resources.SettingsViewModel_Execute_StopTuning_Help);
    }

    private void Execute_TestDalteviaVol()
    {
        // The sample path is a resource file name joined to the app directory. A missing file
        // reports its full path, and any playback exception is replaced by a generic playback
        // error.
        var path = Path.Combine(App.GetAppDirectory(), Resources.TestMP3);

        if (File.Exists(path))
            try
            {
                AudioPlaybackEngine.Instance.PlaySound(path);
            }
            catch (Exception)
            {
                Start.Mp3PlaybackError();
            }
        else
            Start.CantFindMp3Error(path);
        
        HelpContent = Resources.SettingsViewModel_Execute_TestDalteviaVol_Help;
    }
    

    #region Audio

    private void Execute_BrowseForStnbyMp3()
    {
        HelpContent = Resources.BrowseWav;
        // The dialog returns the chosen path, or null or an empty string when cancelled; blank
        // results end the command with nothing changed.
        var filepath = _windowDialogService.LoadDalteviaCoreVoicePackDialog();
        if (!string.IsNullOrWhiteSpace(filepath)) // null or ""
        {
            var filename = Path.GetFileName(filepath);
            // The target is VoicePacksDir plus the chosen file's own name. If that exact file
            // already exists there, it is used as-is and nothing is copied or converted.
            var path = Path.Combine(E.Default.VoicePacksDir, filename);

            if (!File.Exists(path))
            {
                // A path containing the WavExtension text anywhere (a substring match, not only at
                // the end) is copied unchanged.
                if (filepath.Contains(E.Default.WavExtension))
                {
                    try
                    {
                        File.Copy(filepath, path);
                    }
                    catch (IOException ex)
                    {
                        Start.IOError(ex.Message, filepath);
                    }

                    // The property is set to the target path after the copy attempt, whether or
                    // not File.Copy raised an IOException.
                    ESelectedStandbyMp3 = path;
                }
                else
                {
                    try
                    {
                        var tempFile = Resources.Null;
                        var finalFile = Resources.Null;

                        // Other formats are decoded by Media Foundation and resampled to 44100 Hz.
                        // The result is written as a temporary wave file in VoicePacksDir with the
                        // source's base name and the Dot_Wav extension.
                        using (var reader = new MediaFoundationReader(filepath))
                        {
                            using (var resampler = new MediaFoundationResampler(reader, 44100))
                            {
                                var firstPart = Path.GetFileNameWithoutExtension(filename);
                                var secondPart = Path.Combine(E.Default.VoicePacksDir, firstPart);
                                secondPart += Resources.Dot_Wav;

                                tempFile = secondPart;

                                WaveFileWriter.CreateWaveFile(secondPart, resampler);
                            }
                        }

                        // The temporary wave file is read back and encoded to MP3 at 192000 bits
                        // per second, with the same base name and the Dot_Mp3 extension, so
                        // "voice.m4a" ends as "voice.mp3" in VoicePacksDir.
                        using (var reader = new MediaFoundationReader(tempFile))
                        {
                            var firstPart = Path.GetFileNameWithoutExtension(filename);
                            var secondPart = Path.Combine(E.Default.VoicePacksDir, firstPart);
                            secondPart += Resources.Dot_Mp3;
                            MediaFoundationEncoder.EncodeToMp3(reader, secondPart, 192000);
                            finalFile = secondPart;
                        }

                        try
                        {
                            // Only the temporary wave file is deleted. A failed delete is reported
                            // but the MP3 is still selected.
                            File.Delete(tempFile);
                        }
                        catch (IOException ex)
                        {
                            Start.IOError(ex.Message, path);
                        }

                        // Only a finished conversion reaches this assignment. An IOException in
                        // decoding or encoding jumps to the outer catch and leaves the previous
                        // selection.
                        ESelectedStandbyMp3 = finalFile;
                    }
                    catch (IOException ex)
                    {
                        Start.IOError(ex.Message, path);
                    }
                }
            }
            else
            {
                ESelectedStandbyMp3 = path;
            }
        }
    }

    private void Execute_BrowseForGetRdyMp3()
    {
        HelpContent = Resources.SettingsViewModel_BrowseForGetRdyMp3_Help;
        // Same copy-or-convert flow as Execute_BrowseForStnbyMp3, with the resulting path going to
        // ESelectedGetReadyMp3.
        var filepath = _windowDialogService.LoadDalteviaCoreVoicePackDialog();
        if (!string.IsNullOrWhiteSpace(filepath)) // null or ""
        {
            var filename = Path.GetFileName(filepath);
            var path = Path.Combine(E.Default.VoicePacksDir, filename);

            if (!File.Exists(path))
            {
                if (filepath.Contains(E.Default.WavExtension))
                {
                    try
                    {
                        File.Copy(filepath, path);
                    }
                    catch (IOException ex)
                    {
                        Start.IOError(ex.Message, filepath);
                    }

                    // Set after the copy attempt even when File.Copy raised an IOException.
                    ESelectedGetReadyMp3 = path;
                }
                else
                {
                    try
                    {
                        var tempFile = Resources.Null;
                        var finalFile = Resources.Null;

                        using (var reader = new MediaFoundationReader(filepath))
                        {
                            using (var resampler = new MediaFoundationResampler(reader, 44100))
                            {
                                var firstPart = Path.GetFileNameWithoutExtension(filename);
                                var secondPart = Path.Combine(E.Default.VoicePacksDir, firstPart);
                                secondPart += Resources.Dot_Wav;

                                tempFile = secondPart;

                                WaveFileWriter.CreateWaveFile(secondPart, resampler);
                            }
                        }

                        using (var reader = new MediaFoundationReader(tempFile))
                        {
                            var firstPart = Path.GetFileNameWithoutExtension(filename);
                            var secondPart = Path.Combine(E.Default.VoicePacksDir, firstPart);
                            secondPart += Resources.Dot_Mp3;
                            MediaFoundationEncoder.EncodeToMp3(reader, secondPart, 192000);
                            finalFile = secondPart;
                        }

                        try
                        {
                            File.Delete(tempFile);
                        }
                        catch (IOException ex)
                        {
                            Start.IOError(ex.Message, path);
                        }

                        // Reached only after both the wave write and the MP3 encode finished.
                        ESelectedGetReadyMp3 = finalFile;
                    }
                    catch (IOException ex)
                    {
                        Start.IOError(ex.Message, path);
                    }
                }
            }
            else
            {
                ESelectedGetReadyMp3 = path;
            }
        }
    }

    private void Execute_BrowseForCancelMp3()
    {
        HelpContent = String.Format(Resources.SettingsViewModel_BrowseForCancelMp3_Help);
        // Same copy-or-convert flow again, with the result going to ESelectedCancelMp3 and from
        // there to E.Default.E5.
        var filepath = _windowDialogService.LoadDalteviaCoreVoicePackDialog();
        if (!string.IsNullOrWhiteSpace(filepath)) // null or ""
        {
            var filename = Path.GetFileName(filepath);
            var path = Path.Combine(E.Default.VoicePacksDir, filename);

            if (!File.Exists(path))
            {
                if (filepath.Contains(E.Default.WavExtension))
                {
                    try
                    {
                        File.Copy(filepath, path);
                    }
                    catch (IOException ex)
                    {
                        Start.IOError(ex.Message, filepath);
                    }

                    ESelectedCancelMp3 = path;
                }
                else
                {
                    try
                    {
                        var tempFile = Resources.Null;
                        var finalFile = Resources.Null;

                        using (var reader = new MediaFoundationReader(filepath))
                        {
                            using (var resampler = new MediaFoundationResampler(reader, 44100))
                            {
                                var firstPart = Path.GetFileNameWithoutExtension(filename);
                                var secondPart = Path.Combine(E.Default.VoicePacksDir, firstPart);
                                secondPart += Resources.Dot_Wav;

                                tempFile = secondPart;

                                WaveFileWriter.CreateWaveFile(secondPart, resampler);
                            }
                        }

                        using (var reader = new MediaFoundationReader(tempFile))
                        {
                            var firstPart = Path.GetFileNameWithoutExtension(filename);
                            var secondPart = Path.Combine(E.Default.VoicePacksDir, firstPart);
                            secondPart += Resources.Dot_Mp3;
                            MediaFoundationEncoder.EncodeToMp3(reader, secondPart, 192000);
                            finalFile = secondPart;
                        }

                        try
                        {
                            File.Delete(tempFile);
                        }
                        catch (IOException ex)
                        {
                            Start.IOError(ex.Message, path);
                        }

                        // Reached only after a completed conversion; an IOException leaves the
                        // previous cancel sound selected.
                        ESelectedCancelMp3 = finalFile;
                    }
                    catch (IOException ex)
                    {
                        Start.IOError(ex.Message, path);
                    }
                }
            }
            else
            {
                ESelectedCancelMp3 = path;
            }
        }
    }


    private void Execute_Save()
    {
        // TogglesEnabled is false only while a binding capture is running, so saving is refused
        // until that capture is stopped.
        if (!TogglesEnabled)
        {
            ErrorMessage = Resources.RecordKeysError;
            ShowErrorMessage = true;
        }
        else if (HTTCKey1 == string.Empty && HTTCKey2 == string.Empty && HTTCKey3 == string.Empty &&
                 PFCKey == string.Empty && LastXboxButton == string.Empty && Joy1Button == string.Empty &&
                 Joy2Button == string.Empty)
        {
            // With no key, Xbox or joystick binding at all, HTTCStatusToggle is turned off before
            // saving, so the stored status is off. A null binding does not equal string.Empty and
            // counts as bound here.
            ShowErrorMessage = false;
            HTTCStatusToggle = false;
            ShowSavingIndicator = true;
            // Both settings groups are saved before navigating to a new DalteviaViewModel. The
            // indicator is raised and lowered within the same synchronous call.
            E.Default.SaveESettings();
            E.Extras.SaveExtraSettings();
            ShowSavingIndicator = false;
            Navigate(new DalteviaViewModel());
        }
        else
        {
            ShowErrorMessage = false;
            ShowSavingIndicator = true;
            E.Default.SaveESettings();
            E.Extras.SaveExtraSettings();
            ShowSavingIndicator = false;
            Navigate(new DalteviaViewModel());
        }
    }

    #endregion

    //end audio

    #region SettingsSelection

    private void Execute_ShowHelp()
    {
        // Each Execute_Show* method sets its own panel flag and clears the other five, so exactly
        // one panel flag is true afterwards.
        ShowHelpView = true;
        ShowConfidenceView = false;
        ShowGeneralView = false;
        ShowHTTCView = false;
        ShowHeadsetView = false;
        ShowODDView = false;
        HelpContent = String.Format(Resources.SetupDalteviaWizard_Window_Loaded_HelpText);
    }

    private void Execute_ShowConfidence()
    {
        ShowConfidenceView = true;
        ShowGeneralView = false;
        ShowHTTCView = false;
        ShowHeadsetView = false;
        ShowODDView = false;
        ShowHelpView = false;
        HelpContent = String.Format(Resources.SetupDalteviaWizard_Window_Loaded_HelpText);
    }

    private void Execute_ShowHeadset()
    {
        // The headset panel re-reads the default audio devices before it is shown.
        SetupAudio();
        ShowHeadsetView = true;
        ShowConfidenceView = false;
        ShowGeneralView = false;
        ShowHTTCView = false;
        ShowODDView = false;
        ShowHelpView = false;
        HelpContent = String.Format(Resources.SetupDalteviaWizard_Window_Loaded_HelpText);
    }

    private void Execute_ShowHTTC()
    {
        SetupAudio();
        // GetControllerStatus is started without await, so the connected flags and toggle
        // enablement update when it resumes after its one-millisecond delay, after this panel is
        // already shown.
        GetControllerStatus();
        ShowHTTCView = true;
        ShowConfidenceView = false;
        ShowGeneralView = false;
        ShowHeadsetView = false;
        ShowODDView = false;
        ShowHelpView = false;
        HelpContent = String.Format(Resources.SetupDalteviaWizard_Window_Loaded_HelpText);
    }

    private void Execute_ShowGeneral()
    {
        ShowGeneralView = true;
        ShowConfidenceView = false;
        ShowHTTCView = false;
        ShowHeadsetView = false;
        ShowODDView = false;
        ShowHelpView = false;
        HelpContent = String.Format(Resources.SetupDalteviaWizard_Window_Loaded_HelpText);
    }

    private void Execute_ShowODD()
    {
        ShowODDView = true;
        ShowGeneralView = false;
        ShowConfidenceView = false;
        ShowHTTCView = false;
        ShowHeadsetView = false;
        ShowHelpView = false;
        HelpContent = String.Format(Resources.SetupDalteviaWizard_Window_Loaded_HelpText);
    }

    #endregion

    #region Methods

    public void SetupAudio()
    {
        //Audio Setup
        var deviceEnumerator = new MMDeviceEnumerator();

        // Only a default capture device is checked here; the default render device is then fetched
        // as well.
        if (deviceEnumerator.HasDefaultAudioEndpoint(DataFlow.Capture, Role.Console))
        {
            EInputDevice =
                deviceEnumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Console);
            ESelectedInput = EInputDevice.FriendlyName;
            EOutputDevice =
                deviceEnumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Console);
            ESelectedOutput = EOutputDevice.FriendlyName;
            // The stored percent becomes the endpoint's 0 to 1 scalar (E.Default.MicVolume 80
            // gives 0.8) and is applied before UpdateVolume reads it back into MicVolume.
            var result = E.Default.MicVolume / 100f;
            EInputDevice.AudioEndpointVolume.MasterVolumeLevelScalar = result;
            UpdateVolume();
        }
        else
        {
            // In this branch EInputDevice is not assigned, so the MicVolume setter has no endpoint
            // to write to until a later SetupAudio finds one.
            Start.SetVolumeError();
        }
    }

    private void ChangeMicLevel()
    {
        // Percent to scalar: 75 becomes 0.75f.
        var level = MicVolume / 100f;
        EInputDevice.AudioEndpointVolume.MasterVolumeLevelScalar = level;
    }

    public void UpdateVolume()
    {
        // Reads the scalar back into percent, rounding to the nearest integer (0.756 gives 76, and
        // exact midpoints go to the even integer under Math.Round's default). Setting MicVolume
        // then writes the rounded value back to the device through ChangeMicLevel.
        MicVolume = (int)Math.Round(EInputDevice.AudioEndpointVolume.MasterVolumeLevelScalar * 100f);
        VolumeChanged?.Invoke(null, new VolumeEventArgs(EInputDevice.AudioEndpointVolume.MasterVolumeLevelScalar));
    }


    private void Execute_ChangeInputDevice()
    {
        // Starts an external process named by resource strings. The output-device command uses the
        // same executable resource with a different argument.
        Process.Start(Resources.SettingsViewModel_USE_INPUT_DEVICE, Resources.SettingsViewModel_CHANGE_INPUT_DEVICE);
        HelpContent = Resources.SettingsViewModel_Execute_ChangeInputDevice_Help;
    }

    private void Execute_ChangeOutputDevice()
    {
        Process.Start(Resources.SettingsViewModel_USE_INPUT_DEVICE, Resources.SettingsViewModel_CHANGE_OUTPUT_DEVICE);
        HelpContent = Resources.SettingsViewModel_Execute_ChangeOutputDevice_Help;
    }

    private void Execute_OpenSpeechTraining()
    {
        var alertDialogViewModel = new AlertDialogViewModel(Resources.UseOnlyFirstTime,
            Resources.ConfirmOpenSpeechTraining);

        // The dialog result is compared as text with Resources.Ok; any other result leaves all
        // settings untouched.
        var result = _dialogService.OpenDialog(alertDialogViewModel);

        if (result.ToString() == Resources.Ok)
        {
            ShowSavingIndicator = true;
            // Clearing SetDone and E.Default.E7 before saving also means this constructor opens on
            // the general panel instead of help from then on.
            E.Default.SetDone = false;
            E.Default.E7 = string.Empty;
            E.Default.SaveESettings();
            E.Extras.SaveExtraSettings();
            ShowSavingIndicator = false;
            Start.SetupWizard();
        }
    }

    public bool StartTuningEngine()
    {
        // The recognizer and the grammar both use the culture from E.Default.AppLang. The
        // SpeechRecognitionEngine constructor throws when no installed recognizer supports that
        // culture.
        _recognizer = new SpeechRecognitionEngine(new CultureInfo(E.Default.AppLang));
        _recognizer.RequestRecognizerUpdate(new CultureInfo(E.Default.AppLang));
        // Short end-silence timeouts (50 ms, or 250 ms for ambiguous input) close each phrase
        // quickly. Zero initial-silence and babble timeouts switch those limits off.
        _recognizer.EndSilenceTimeout = TimeSpan.FromMilliseconds(50);
        _recognizer.EndSilenceTimeoutAmbiguous = TimeSpan.FromMilliseconds(250);
        _recognizer.InitialSilenceTimeout = TimeSpan.FromMilliseconds(0);
        _recognizer.BabbleTimeout = TimeSpan.FromMilliseconds(0);
        _recognizer.MaxAlternates = 1;

        // Every phrase the prompt chain can ask for is in one Choices list, so the grammar accepts
        // any of them at any moment, not only the current prompt.
        var choices = new Choices();
        choices.Add(Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaPhone,
            Resources.SettingsViewModel_StartTuningEngine_Choice_PhonDaltevia,
            Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaHear,
            Resources.SettingsViewModel_StartTuningEngine_Choice_HearDaltevia,
            Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaHelp,
            Resources.SettingsViewModel_StartTuningEngine_Choice_HelpDaltevia,
            Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaLaugh,
            Resources.SettingsViewModel_StartTuningEngine_Choice_LaughDaltevia,
            Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaGreet,
            Resources.SettingsViewModel_StartTuningEngine_Choice_GreetDaltevia,
            Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaThank,
            Resources.SettingsViewModel_StartTuningEngine_Choice_ThankDaltevia,
            Resources.SettingsViewModel_StartTuningEngine_Choice_YouWelcome,
            Resources.SettingsViewModel_StartTuningEngine_Choice_thanks,
            Resources.SettingsViewModel_StartTuningEngine_Choice_YouSure,
            Resources.SettingsViewModel_StartTuningEngine_Choice_Sure,
            Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaTakeNote,
            Resources.SettingsViewModel_StartTuningEngine_Choice_EmilysIdea,
            Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaSir,
            Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaYesSir,
            Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaMartini,
            Resources.SettingsViewModel_StartTuningEngine_Choice_HTTCPFC);

        var gb = new GrammarBuilder();
        gb.Culture = CultureInfo.GetCultureInfo(E.Default.AppLang);
        gb.Append(choices);

        // Create the actual Grammar instance, and then load it into the speech recognizer.
        var g = new Grammar(gb);

        // LoadGrammarAsync returns at once; the grammar is loaded in the background.
        _recognizer.LoadGrammarAsync(g);

        try
        {
            // SetInputToDefaultAudioDevice throws InvalidOperationException when no input device
            // is available. The method then reports the volume error and returns false before
            // recognition starts.
            _recognizer.SetInputToDefaultAudioDevice();
        }
        catch (InvalidOperationException)
        {
            //NO MIC DETECTED
            Start.SetVolumeError();
            return false;
        }

        // Multiple mode keeps recognizing phrase after phrase until RecognizeAsyncStop in
        // StopTuningEngine.
        _recognizer.RecognizeAsync(RecognizeMode.Multiple); //keeps listening forever
        _recognizer.SpeechRecognized += _recognizer_SpeechRecognized;
        _recognizer.SpeechRecognitionRejected += _recognizer_SpeechRecognitionRejected;
        IsListening = true;
        return true;
    }

    private void _recognizer_SpeechRecognitionRejected(object sender, SpeechRecognitionRejectedEventArgs e)
    {
        // Rejected speech swaps the normal prompt for the repeat message. ConfidenceWord is
        // unchanged, so the same phrase is asked for again.
        ShowNormalMessage = false;
        ShowRepeatMessage = true;
    }

    private void _recognizer_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
    {
        // Uses two thresholds. A result from 0.90 up to 0.91 shows the repeat message and records
        // nothing; only a result above 0.91 is added to RecResults and advances the prompt. So
        // 0.905 asks for a repeat and 0.93 is kept.
        if (e.Result.Confidence >= 0.90000f) //can detect invalid responses
        {
            ShowRepeatMessage = true;
            ShowNormalMessage = false;
            if (e.Result.Confidence > 0.910000f) //checking to see if recogntion system hears around 91
            {
                // Adding before the phrase check means RecResults holds at least the final
                // phrase's confidence whenever the average is taken.
                RecResults.Add(e.Result.Confidence);
                ShowRepeatMessage = false;
                ShowNormalMessage = true;
                var text = e.Result.Text;
                // Each recognized phrase sets the next prompt in a fixed chain, and recognizing
                // the chain's last phrase ends the run. Because the grammar accepts any listed
                // phrase, saying a later one skips ahead and records fewer results.
                if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaPhone)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_PhonDaltevia;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_PhonDaltevia)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaHear;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaHear)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_HearDaltevia;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_HearDaltevia)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaHelp;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaHelp)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_HelpDaltevia;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_HelpDaltevia)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaLaugh;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaLaugh)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_LaughDaltevia;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_LaughDaltevia)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaGreet;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaGreet)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_GreetDaltevia;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_GreetDaltevia)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaThank;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaThank)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_ThankDaltevia;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_ThankDaltevia)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_YouWelcome;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_YouWelcome)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_thanks;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_thanks)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_YouSure;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_YouSure)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_Sure;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_Sure)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaTakeNote;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaTakeNote)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_EmilysIdea;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_EmilysIdea)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaSir;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaSir)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaYesSir;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaYesSir)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaMartini;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_DalteviaMartini)
                    ConfidenceWord = Resources.SettingsViewModel_StartTuningEngine_Choice_HTTCPFC;
                else if (text == Resources.SettingsViewModel_StartTuningEngine_Choice_HTTCPFC)
                {
                    // Turns the average confidence into a percentage: 0.934 rounds (as a decimal,
                    // two places, ties to even) to 0.93, which gives 93, and ConfLevel becomes 91.
                    // This path does not hold ConfLevel to the 80 to 96 range of the step
                    // commands, so an average of 0.99 gives 97.
                    var result = RecResults.Average();
                    var confLevel = Convert.ToInt32(Math.Round(Convert.ToDecimal(result), 2) * 100);
                    ConfLevel = confLevel - 2;
                    // Stops the run from inside the recognition handler; this disposes the engine
                    // and saves the new ConfLevel through E.Default.SaveESettings.
                    Execute_StopTuning();
                }
            }
        }
        else
        {
            // Below 0.90 the repeat message is shown and nothing is recorded.
            ShowRepeatMessage = true;

            ShowNormalMessage = false;
        }
    }


    public void StopTuningEngine()
    {
        // Stops listening, drops the grammar and disposes the engine. A stop before any start only
        // clears IsListening.
        if (_recognizer != null)
        {
            _recognizer.RecognizeAsyncStop();
            _recognizer.UnloadAllGrammars();
            _recognizer.Dispose();
        }

        IsListening = false;
    }

    private void KeyDown(int virtualKeyCode)
    {
        // The hook delivers a virtual-key code, which is cast to System.Windows.Forms.Keys and
        // named (code 65 gives "A"). The delete key clears, instead of records, every binding
        // whose capture is running, whether keyboard, joystick or Xbox, and the capture keeps
        // running afterwards.
        if (((Keys)virtualKeyCode).ToString() == Resources.KeyDeleteString)
        {
            if (ShowHTTCKey1StopBtn) HTTCKey1 = string.Empty;
            if (ShowHTTCKey2StopBtn) HTTCKey2 = string.Empty;
            if (ShowHTTCKey3StopBtn) HTTCKey3 = string.Empty;
            if (ShowPFCKeyStopBtn) PFCKey = string.Empty;
            if (Joy1Toggle)
                if (ShowJoystickStopBtn)
                    Joy1Button = string.Empty;
            if (Joy2Toggle)
                if (ShowJoystickStopBtn)
                    Joy2Button = string.Empty;
            if (XBoxToggle)
                if (ShowXboxStopBtn)
                    LastXboxButton = string.Empty;
        }
        else
        {
            // Other keys are recorded unless the joystick grid and the Xbox grid are both visible
            // at once.
            if (!ShowJoystickGrid || !ShowXboxGrid)
            {
                KeyPressed = ((Keys)virtualKeyCode).ToString();

                // Keys named by Resources.KeyCapsLockString and Resources.KeyHomeString are
                // ignored, and the capture continues.
                if (KeyPressed == Resources.KeyCapsLockString)
                {
                }
                else if (KeyPressed == Resources.KeyHomeString)
                {
                }
                else
                {
                    // The key name goes to each slot whose stop button is showing, and that slot's
                    // stop method ends the capture and removes the hook.
                    if (ShowHTTCKey1StopBtn)
                    {
                        HTTCKey1 = KeyPressed;
                        Start_StopRecordHTTCKey1();
                    }

                    if (ShowHTTCKey2StopBtn)
                    {
                        HTTCKey2 = KeyPressed;
                        Start_StopRecordHTTCKey2();
                    }

                    if (ShowHTTCKey3StopBtn)
                    {
                        HTTCKey3 = KeyPressed;
                        Start_StopRecordHTTCKey3();
                    }

                    if (ShowPFCKeyStopBtn)
                    {
                        PFCKey = KeyPressed;
                        Start_StopRecordPFCKey();
                    }
                }
            }
        }
    }

    #endregion

    private void Execute_StartRecordHTTCKey1()
    {
        // Disables the toggles and all three HTTC record buttons so only this slot captures.
        // KeyDown fills HTTCKey1 while ShowHTTCKey1StopBtn is true.
        TogglesEnabled = false;
        IsEnabledHTTC1Rec = false;
        IsEnabledHTTC2Rec = false;
        IsEnabledHTTC3Rec = false;
        ShowHTTCKey1RecBtn = false;
        ShowHTTCKey1StopBtn = true;
        ListeningforKeys = true;
        ShowPressKeyMessage = true;
    }

    private void Start_StopRecordHTTCKey1()
    {
        // Undoes everything Execute_StartRecordHTTCKey1 set, removes the keyboard hook and clears
        // any error. KeyDown calls it right after storing a key.
        TogglesEnabled = true;
        IsEnabledHTTC1Rec = true;
        IsEnabledHTTC2Rec = true;
        IsEnabledHTTC3Rec = true;
        ShowHTTCKey1RecBtn = true;
        ShowHTTCKey1StopBtn = false;
        ListeningforKeys = false;
        ShowErrorMessage = false;
        ShowPressKeyMessage = false;
    }

    private void Execute_StartRecordHTTCKey2()
    {
        // Same as the first slot, but ShowHTTCKey2StopBtn routes the captured key into HTTCKey2.
        TogglesEnabled = false;
        IsEnabledHTTC1Rec = false;
        IsEnabledHTTC2Rec = false;
        IsEnabledHTTC3Rec = false;
        ShowHTTCKey2RecBtn = false;
        ShowHTTCKey2StopBtn = true;
        ListeningforKeys = true;
        ShowPressKeyMessage = true;
    }

    private void Start_StopRecordHTTCKey2()
    {
        TogglesEnabled = true;
        IsEnabledHTTC1Rec = true;
        IsEnabledHTTC2Rec = true;
        IsEnabledHTTC3Rec = true;
        ShowHTTCKey2RecBtn = true;
        ShowHTTCKey2StopBtn = false;
        ListeningforKeys = false;
        ShowErrorMessage = false;
        ShowPressKeyMessage = false;
    }

    private void Execute_StartRecordHTTCKey3()
    {
        // Same again, with ShowHTTCKey3StopBtn routing the key into HTTCKey3.
        TogglesEnabled = false;
        IsEnabledHTTC1Rec = false;
        IsEnabledHTTC2Rec = false;
        IsEnabledHTTC3Rec = false;
        ShowHTTCKey3RecBtn = false;
        ShowHTTCKey3StopBtn = true;
        ListeningforKeys = true;
        ShowPressKeyMessage = true;
    }

    private void Start_StopRecordHTTCKey3()
    {
        TogglesEnabled = true;
        IsEnabledHTTC1Rec = true;
        IsEnabledHTTC2Rec = true;
        IsEnabledHTTC3Rec = true;
        ShowHTTCKey3RecBtn = true;
        ShowHTTCKey3StopBtn = false;
        ListeningforKeys = false;
        ShowErrorMessage = false;
        ShowPressKeyMessage = false;
    }

    private void Execute_StartRecordPFCKey()
    {
        // PFC capture has a single slot, so only its own buttons and the toggles change; the HTTC
        // record buttons are left alone.
        TogglesEnabled = false;
        ShowPFCKeyRecBtn = false;
        ShowPFCKeyStopBtn = true;
        ListeningforKeys = true;
        ShowPressKeyMessage = true;
    }

    private void Start_StopRecordPFCKey()
    {
        TogglesEnabled = true;
        ShowPFCKeyRecBtn = true;
        ShowPFCKeyStopBtn = false;
        ListeningforKeys = false;
        ShowErrorMessage = false;
        ShowPressKeyMessage = false;
    }

    private async Task GetControllerStatus()
    {
        // Rebuilds both lists on each call; GameControllers is built from the GUIDs just fetched.
        GUIDList = joystickHelper.GetGUIDs();
        GameControllers = new ObservableCollection<Joystick>(joystickHelper.GetGameControllers(GUIDList));
        // Callers that do not await return at this point. Everything after this delay, including
        // the connected flags, runs later in the continuation.
        await Task.Delay(1);

        if (GameControllers.Count != 0)
        {
            // The flags are reset before the scan, so a controller removed since the last scan is
            // no longer marked connected.
            XBoxConnected = false;
            Joy1Connected = false;
            Joy2Connected = false;
            // Quering the game controllers list & check controller name
            foreach (var controller in GameControllers)
            {
                // An Xbox controller is recognized by a case-insensitive substring match of
                // Resources.XBox360 in the DirectInput instance name.
                if (controller.Information.InstanceName.IndexOf(Resources.XBox360, StringComparison.OrdinalIgnoreCase)
                    >= 0)
                    // This is an Xbox
                    XBoxConnected = true;
                // Joystick 1 and 2 are picked by their DirectInput JoystickId. The position stored
                // here is a position in GameControllers and is later used to index GUIDList, so
                // both lists must line up entry for entry.
                if (controller.Properties.JoystickId == 1)
                {
                    Joy1Connected = true;
                    Joy1Index = GameControllers.IndexOf(controller);
                }
                if (controller.Properties.JoystickId == 2)
                {
                    Joy2Connected = true;
                    Joy2Index = GameControllers.IndexOf(controller);
                }
            }
        }
        else
        {
            Joy1Connected = false;
            Joy2Connected = false;
            XBoxConnected = false;
        }
    }


    private void XBoxPollTimer_Tick(object sender, EventArgs e)
    {
        // Runs on the dispatcher thread every 100 ms while ListeningForXBox is true.
        GetXboxButtons();
    }

    private void Joy1PollTimer_Tick(object sender, EventArgs e)
    {
        // Runs every 100 ms while ListeningForJoy1 is true.
        GetJoy1Buttons();
    }

    private void Joy2PollTimer_Tick(object sender, EventArgs e)
    {
        // Runs every 100 ms while ListeningForJoy2 is true.
        GetJoy2Buttons();
    }

    private void GetXboxButtons()
    {
        // A controller lost during capture ends the capture, rescans the controllers and shows an
        // error.
        if (!ActiveXboxController.IsConnected)
        {
            Stop_StopRecordXbox();
            GetControllerStatus();
            ErrorMessage = Resources.String_XboxNoLongerConnected;
            ShowErrorMessage = true;
        }
        else
        {
            // Buttons are checked in a fixed order, and every pressed one overwrites
            // LastXboxButton and calls Stop_StopRecordXbox. With A and B held together, B is
            // stored. Only button flags are read, not trigger or stick axes.
            var state = ActiveXboxController.GetState();

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.DPadUp))
            {
                LastXboxButton = Resources.String_XboxUpDPad;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.DPadDown))
            {
                LastXboxButton = Resources.String_XboxDownDPad;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.DPadLeft))
            {
                LastXboxButton = Resources.String_XboxLeftDPad;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.DPadRight))
            {
                LastXboxButton = Resources.String_XboxRightDPad;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.Start))
            {
                LastXboxButton = Resources.String_XboxStart;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.Back))
            {
                LastXboxButton = Resources.String_XboxBack;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.LeftThumb))
            {
                LastXboxButton = Resources.String_XboxLeftThumb;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.RightThumb))
            {
                LastXboxButton = Resources.String_XboxRightThumb;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.LeftShoulder))
            {
                LastXboxButton = Resources.String_XboxLB;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.RightShoulder))
            {
                LastXboxButton = Resources.String_XboxRB;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.A))
            {
                LastXboxButton = Resources.String_XboxA;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.B))
            {
                LastXboxButton = Resources.String_XboxB;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.X))
            {
                LastXboxButton = Resources.String_XboxX;
                Stop_StopRecordXbox();
            }

            if (state.Gamepad.Buttons.HasFlag(GamepadButtonFlags.Y))
            {
                LastXboxButton = Resources.String_XboxY;
                Stop_StopRecordXbox();
            }
        }
    }

    private void Execute_StartRecordXbox()
    {
        // Rescans the controllers before deciding whether capture can start.
        GetControllerStatus();

        if (!XBoxConnected)
        {
            ShowXboxStopBtn = false;
            ShowXboxRecBtn = true;
            ErrorMessage = Resources.String_XboxNoLongerConnected;
            ShowErrorMessage = true;
        }
        else
        {
            ShowErrorMessage = false;
            TogglesEnabled = false;
            ShowXboxRecBtn = false;
            ShowXboxStopBtn = true;
            // The Xbox poll timer and the keyboard hook both run during capture; the hook lets the
            // delete key clear LastXboxButton.
            ListeningForXBox = true;
            ListeningforKeys = true;
            ShowPressKeyMessage = true;
            HelpContent = String.Format(Resources.SettingsViewModel_Execute_StartRecordXbox_Help);
        }
    }

    private void Stop_StopRecordXbox()
    {
        // Reverses everything Execute_StartRecordXbox turned on, including the poll timer and the
        // keyboard hook.
        TogglesEnabled = true;
        ListeningforKeys = false;
        ShowXboxStopBtn = false;
        ShowXboxRecBtn = true;
        ListeningForXBox = false;
        ShowErrorMessage = false;
        ShowPressKeyMessage = false;
    }

    private void GetJoy1Buttons()
    {
        // Poll events from joystick
        try
        {
            // GetBufferedData returns the events buffered since the previous poll, up to the
            // BufferSize of 128 set before Acquire. A DirectInput button reports 128 (0x80) when
            // pressed and 0 when released, so only presses on offsets whose name contains
            // Resources.Offset count.
            var updates = ActiveJoystick1.GetBufferedData();
            var flag = false;
            foreach (var state in updates)
                if (state.Offset.ToString().Contains(Resources.Offset) && state.Value == 128)
                {
                    // When several presses arrive in one batch, the last one is kept.
                    Joy1Button = state.Offset.ToString();
                    flag = true; //stops stop_RecordJoystick from disappearing before the user realizes
                }

            // Stopping after the loop lets every buffered event be read before the stick is
            // unacquired and disposed.
            if (flag)
                Stop_StopRecordJoystick();
        }
        catch (SharpDXException ex)
        {
            // A lost device (not acquired, or input lost) ends the capture, rescans the
            // controllers and shows an error. Other DirectInput errors are swallowed, and the next
            // tick polls again.
            if (ex.ResultCode == SharpDX.DirectInput.ResultCode.NotAcquired ||
                ex.ResultCode == SharpDX.DirectInput.ResultCode.InputLost)
            {
                Stop_StopRecordJoystick();
                GetControllerStatus();
                ErrorMessage = Resources.NoNewButtons;
                ShowErrorMessage = true;
                return;
            }
        }
    }

    private void GetJoy2Buttons()
    {
        // Poll events from joystick
        try
        {
            // Same polling as GetJoy1Buttons for the second stick, with the result going to
            // Joy2Button.
            var updates = ActiveJoystick2.GetBufferedData();
            var flag = false;
            foreach (var state in updates)
                if (state.Offset.ToString().Contains(Resources.Offset) && state.Value == 128)
                {
                    Joy2Button = state.Offset.ToString();
                    flag = true; //stops stop_RecordJoystick from disappearing before the user realizes
                }

            if (flag)
                Stop_StopRecordJoystick();
        }
        catch (SharpDXException ex)
        {
            // The same lost-device handling, but with the second stick's error text.
            if (ex.ResultCode == SharpDX.DirectInput.ResultCode.NotAcquired ||
                ex.ResultCode == SharpDX.DirectInput.ResultCode.InputLost)
            {
                Stop_StopRecordJoystick();
                GetControllerStatus();
                ErrorMessage = Resources.String_Joy2NoLongerConnected;
                ShowErrorMessage = true;
                return;
            }
        }
    }

    private async void Execute_StartRecordJoystick()
    {
        // Awaited here, so the connected flags and indexes below come from a fresh scan.
        await GetControllerStatus();

        // Joy1 and Joy2 are handled independently; with both toggles on, both sticks are acquired
        // and polled.
        if (Joy1Toggle)
        {
            if (!Joy1Connected)
            {
                ShowJoystickRecBtn = true;
                ShowJoystickStopBtn = false;
                ErrorMessage = Resources.String_Joy1NotConnected;
                ShowErrorMessage = true;
            }
            else
            {
                HelpContent = Resources.SettingsViewModel_Execute_StartRecordJoystick_Help_Joystick;
                TogglesEnabled = false;
                ShowErrorMessage = false;
                // The GUID at Joy1Index opens the stick. BufferSize must be set before Acquire for
                // DirectInput to buffer events, and GetJoy1Buttons reads that buffer.
                ActiveJoystick1 = new Joystick(_directInput, GUIDList[Joy1Index]);
                ActiveJoystick1.Properties.BufferSize = 128;
                ActiveJoystick1.Acquire();
                // Poll timer plus keyboard hook, as in Xbox capture, so the delete key can clear
                // Joy1Button.
                ListeningForJoy1 = true;
                ListeningforKeys = true;
                ShowJoystickRecBtn = false;
                ShowJoystickStopBtn = true;
                ShowPressKeyMessage = true;
            }
        }

        if (Joy2Toggle)
        {
            if (!Joy2Connected)
            {
                ShowJoystickRecBtn = true;
                ShowJoystickStopBtn = false;
                ErrorMessage = Resources.Joy2Error;
                ShowErrorMessage = true;
            }
            else
            {
                HelpContent = Resources.SettingsViewModel_Execute_StartRecordJoystick_Help_Joystick;
                TogglesEnabled = false;
                ShowErrorMessage = false;
                // Opens the second stick from GUIDList at Joy2Index, with the same
                // buffer-then-acquire order.
                ActiveJoystick2 = new Joystick(_directInput, GUIDList[Joy2Index]);
                ActiveJoystick2.Properties.BufferSize = 128;
                ActiveJoystick2.Acquire();
                ListeningForJoy2 = true;
                ListeningforKeys = true;
                ShowJoystickRecBtn = false;
                ShowJoystickStopBtn = true;
                ShowPressKeyMessage = true;
            }
        }
    }


    private void Stop_StopRecordJoystick()
    {
        // Re-enables the toggles and removes the keyboard hook before releasing the sticks.
        TogglesEnabled = true;
        ListeningforKeys = false;

        // Which stick is released follows the toggles; only a stick that Execute_StartRecordJoystick
        // acquired and listens to is released.
        if (Joy1Toggle && ListeningForJoy1)
        {
            // Unacquires before disposing; the next capture start creates a new Joystick from the
            // stored GUID.
            ActiveJoystick1.Unacquire();
            ActiveJoystick1.Dispose();
            ListeningForJoy1 = false;
        }

        if (Joy2Toggle && ListeningForJoy2)
        {
            ActiveJoystick2.Unacquire();
            ActiveJoystick2.Dispose();
            ListeningForJoy2 = false;
        }

        // The buttons and messages are restored whichever stick was released.
        ShowJoystickStopBtn = false;
        ShowJoystickRecBtn = true;
        ShowErrorMessage = false;
        ShowPressKeyMessage = false;
    }

    /// <summary>
    /// Carries the input endpoint's scalar volume, 0.0 to 1.0, as raised by UpdateVolume.
    /// </summary>
    public class VolumeEventArgs : EventArgs
    {
        public VolumeEventArgs(float volume)
        {
            Volume = volume;
        }

        public float Volume { get; private set; }
    }
}
