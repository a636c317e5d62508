using Microsoft.Win32;
using PluginDesigner.Helpers;
using PluginDesigner.Models;
using SimpleWPF.Input;
using PluginDesigner.Services;
using InputManager;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using static PluginDesigner.Models.ECommand;
using static SharpDX.XInput.Controller;
using System.Diagnostics.Eventing.Reader;
using System.Reflection.Emit;
using SharpDX.DirectInput;
using SimpleWPF.ViewModels;
using SimpleWPF.Navigation;
using SharpDX.XInput;
using System.Windows.Media;
using System.Windows.Automation;
using SharpDX;
using System.Xml.Serialization;
using System.Speech.Recognition;
using System.Globalization;
using Application = System.Windows.Application;
using Microsoft.Win32.SafeHandles;
using System.Windows.Media.Animation;
using System.ComponentModel.Design;


namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        private DispatcherTimer _timer1;
        private DispatcherTimer _timer2;
        /// <summary>
        /// SetError and the other public fields do not raise change notification, so bindings on
        /// them never refresh after assignment.
        /// </summary>
        public Helpers.ErrorHelper SetError;
        public string daModeToLoad;
        public string daMainCmd;
        /// <summary>
        /// Holding the hook delegates in fields keeps them reachable for as long as this view model
        /// lives. A delegate passed to native code and not held anywhere else can be collected
        /// while still registered.
        /// </summary>
        private KeyboardHook.KeyUpEventHandler _keyUpHandler;
        private KeyboardHook.KeyDownEventHandler _keyDownHandler;
        private WindowDialogService _dialogService;
        /// <summary>
        /// FirstLoaded starts as false, the default for bool.
        /// </summary>
        public bool FirstLoaded;
        /// <summary>
        /// LastCords is null until something assigns it, because the constructor does not create
        /// the list.
        /// </summary>
        public List<string> LastCords;

        public DispatcherTimer Joy1PollTimer;
        public DispatcherTimer Joy2PollTimer;
        public DispatcherTimer XBoxPollTimer;
        public JoystickHelper joystickHelper;

        private ICollectionView _mainCmdsView;
        private ICollectionView _msfsCmdsView;
        private ICollectionView _fsCatCmdsView;
        private ICollectionView _xpCatCmdsView;
        private ICollectionView _jsDefCmdsView;
        private ICollectionView _jsCatCmdsView;
        private ICollectionView _catView;
        private ICollectionView _catListView;
        private string _actionHelpTxt;
        private ECommand _eCommandToAdd;
        private bool _eEventSelected;
        private bool _eActionSelected;
        private bool _eEventSelected2;
        private bool _eActionSelected2;
        private bool _eActionChecked2;
        private bool _eActionChecked3;
        private bool _eActionSelected3;
        private string _editLetter;
        private Controller _eController1;
        private UserIndex _eController1UserIndex;
        private bool _eController1Connected;
        private bool _eController1ControllerThreadExit;
        private bool _eController1CommonPropertiesChanged;
        private bool _eController1GamepadPropertiesChanged;
        private bool _eController1BatteryPropertiesChanged;
        private bool _eController1KeystrokePropertiesChanged;
        private bool _eController1CapabilitiesPropertiesChanged;
        private string _eController1State;
        private Joystick _e1Joystick;
        private Joystick _e2Joystick;
        private int _commonPropertiesConnections;
        private int _eController1CapabilitiesPropertiesSubType;
        private bool _e1JoystickConnected;
        private bool _e2JoystickConnected;
        private bool _e1JoystickPoll;
        private string _e1JoystickState;
        private bool _e2JoystickPoll;
        private bool _e1Pause;
        private bool _e1JoyNeg;
        private List<Guid> _e1JoyGuid;
        private bool _leftShiftKeyDown;
        private bool _rightShiftKeyDown;
        private bool _statusBarVisible;
        private bool _stopStrollText;
        private string _scrollUpDown;
        private bool _modeexecute;
        private bool _applyingmodekeys;
        private bool _noreleaseaction;
        private int _keyPressManager;
        private string _lastCharacterDeleted;
        private string _errorBoxSelected;
        private string _callLetter;
        private bool _resetGP;
        private bool _testSound;
        private bool _xclose;
        private GPDetail _currentGPDetail;
        private ECommand.EAction _gpDetailActionEdit;
        private ECommand.EAction _eactionToEdit;
        private ECommand.EAction _eactionToEdit2;
        private string _actionListText;
        private string _e1Status;
        private int _shiftModeStatus;
        private double _frmecamLeft;
        private double _frmecamTop;
        private double _frmecamWidth;
        private double _frmecamHeight;
        private bool _helpCourse;
        private bool _speedHelp;
        private bool _departingRunway;
        private bool _km;
        private bool _pos;
        private bool _fuel;
        private bool _setAltimeter;
        private bool _selectNavAid;
        private bool _cduMenu;
        private bool _lab;
        private bool _negThreeLetter;
        private bool _insertPlanner;
        private bool _removePlanner;
        private bool _helpAllocation;
        private bool _exportSim;
        private bool _hns;
        private bool _showSuper;
        private bool _showExperimental;
        private bool _parallel;
        private string _labelRows;
        private string _dataRows;
        private ModeModel _currentModes;
        private GPDetail _currentKeyPOG;
        private string _ckLLT;
        private string _ckLLTR;
        private string _cduType;
        private bool _captureVoice;
        private string _selectedRecognitionWord;
        private ECommand _superECommand;
        private ECommand _superECommand2;
        private ECommand _superECommand3;
        private ECommand _superECommand4;
        private ECommand _superECommand5;
        private string _superLetter;
        private string _superEvent;
        private bool _sEventSelected;
        private bool _sActionSelected;
        private bool _sSelected;
        private string _superTopLabel;
        private GPDetail _currentSuperModel;
        private ModeModel _currentSuperMode;
        private bool _supersystem;
        private GPDetail _currentShiftMode;
        private ECommand _addNewECommand;
        private ECommand _abackTaskCommand;
        private ECommand _repeatTaskCommand;
        private ECommand.EAction _aBackAction;
        private ECommand _newAsimECommand;
        private Category _newAsimEventCat;
        private Category _newAsimActionCat;
        private bool _winFSOnly;
        private ECommand.EAction _setEditActionCat;
        private ECommand _setEditAsimECommand;
        private string _setEditLetter;
        private string _setActionListText;
        private ECommand _setDeleteAsimECommand;
        private string _setDeleteLetter;
        private int _selectedBIndex;
        private int _selectedBDataIndex;
        private int _selectedBHLabelIndex;
        private int _selectedBHDataIndex;
        private int _selectedCIndex;
        private int _selectedCDataIndex;
        private int _selectedCHLabelIndex;
        private int _selectedCHDataIndex;
        private int _selectedDIndex;
        private int _selectedDDataIndex;
        private int _selectedDHLabelIndex;
        private int _selectedDHDataIndex;
        private int _shiftMode;
        private int _shiftMode1;
        private bool _isTestMode;
        private bool _testingFS;
        private bool _exportingTest;
        private bool _startWSTest;
        private bool _shift;
        private bool _shift2;
        private bool _shift3;
        private bool _mdown1;
        private bool _mdown2;
        private bool _mdown3;
        private bool _mdown4;
        private bool _mdown5;
        private bool _mdown6;
        private bool _mdown7;
        private bool _mdown8;
        private bool _mdown9;
        private bool _mdown10;
        private bool _mdown11;
        private bool _mdown12;
        private bool _mdown13;
        private bool _mdown14;
        private bool _mdown15;
        private bool _mdown16;
        private bool _mdown17;
        private bool _mdown18;
        private bool _mdown19;
        private bool _mdown20;
        private bool _mdown21;
        private bool _mdown22;
        private bool _mdown23;
        private bool _mdown24;
        private bool _mdown25;
        private bool _mdown26;
        private bool _mdown27;
        private bool _mdown28;
        private bool _mdown29;
        private bool _mdown30;
        private bool _mdown31;
        private bool _mdown32;
        private bool _mdown33;
        private bool _mdown34;
        private bool _mdown35;
        private bool _mdown36;
        private bool _mdown37;
        private bool _mdown38;
        private bool _mdown39;
        private bool _mdown40;
        private bool _mdown41;
        private bool _mdown42;
        private bool _mdown43;
        private bool _mdown44;
        private bool _mdown45;
        private bool _mdown46;
        private bool _mdown47;
        private bool _mdown48;
        private bool _mdown49;
        private bool _mdown50;
        private bool _mdown51;
        private bool _mdown52;
        private bool _mdown53;
        private bool _mdown54;
        private bool _mdown55;
        private bool _mdown56;
        private bool _mdown57;
        private bool _mdown58;
        private bool _mdown59;
        private bool _mdown60;
        private bool _mdown61;
        private bool _mdown62;
        private bool _mdown63;
        private bool _mdown64;
        private bool _mdown65;
        private bool _mdown66;
        private bool _mdown67;
        private bool _mdown68;
        private bool _mdown69;
        private bool _mdown70;
        private bool _mdown71;
        private bool _ledMode;
        private bool _mdown72;
        private bool _mdown73;
        private bool _mdown74;
        private System.Windows.Media.Brush _blackBrush;
        private System.Windows.Media.Brush _blueBrush;
        private System.Windows.Media.Brush _redBrush;
        private System.Windows.Media.Brush _grayBrush;
        private System.Windows.Media.Brush _greenBrush;
        private System.Windows.Media.Brush _yellowBrush;
        private System.Windows.Media.Brush _whiteBrush;
        private string _datagridelements;
        private bool _jkrn;
        private bool _vmf;
        private bool _terrainMapActive;
        private bool _linkingEvent;
        private bool _linkingEvent2;
        private bool _linkingEvent3;
        private bool _linkingEvent4;
        private bool _openCodeinBrowser;
        private bool _openMainView;
        private bool _ledHelpTimerKeyPress;
        private string _altCodeLetter;
        private bool _mctrl;
        private bool _fitOnScreen;
        private bool _backSpacePress;
        private bool _magspeedp;
        private bool _magspeedm;
        private bool _magsysp;
        private bool _magsysm;
        private bool _magfuelp;
        private bool _magfuelm;
        private bool _magfz;
        private bool _magz;
        private bool _magpb;
        private bool _magmenu;
        private bool _mapred;
        private bool _mapb1;
        private bool _mapb2;
        private bool _mapb3;
        private bool _mapzoomp;
        private bool _mapzoomm;
        private string _movCode;
        private bool _firstMovementPass;
        private bool _processExists;

        /// <summary>
        /// The collection properties have plain setters without OnPropertyChanged. A binding keeps
        /// the instance it first saw, so views only follow changes to the contents of the current
        /// collection. Assigning a new collection is not reported.
        /// </summary>
        public ObservableCollection<GPDetail> gpDetailss { get; set; }
        public ObservableCollection<ECommand> ECommandsAdded { get; set; }
        public ObservableCollection<GPDetail> GPDetailsAdded { get; set; }
        public ObservableCollection<GPDetail> GpDetailsEdit { get; set; }
        public ObservableCollection<GPDetail> KeypadCommandEdit { get; set; }
        public ObservableCollection<Category> aCategories { get; set; }
        public ObservableCollection<Category> SaveCat { get; set; }
        public ObservableCollection<ECommand> EditedECommands { get; set; }
        /// <summary>
        /// JoystickDevices holds SharpDX DirectInput Joystick objects, which wrap native COM
        /// devices.
        /// </summary>
        public ObservableCollection<Joystick> JoystickDevices { get; set; }
        public ICommand SaveCommand { get; set; }
        public ICommand LoadCommand { get; set; }
        public ICommand CommandWindowLoaded { get; set; }
        public ICommand EditMode { get; set; }
        public ICommand DeleteMode { get; set; }
        public IAsyncCommand SaveGPCommand { get; set; }
        public ICommand AddBtn { get; set; }
        public ICommand CopyBtn { get; set; }
        public ICommand DeleteKeyPadCommand { get; set; }
        public ICommand NewCategory { get; set; }
        public ICommand CopyCat { get; set; }
        public ICommand DeleteCat { get; set; }
        public ICommand EditCategory { get; set; }
        public ICommand SaveCatEditedCommand { get; set; }
        public IAsyncCommand CopyCommand { get; set; }
        public IAsyncCommand DeleteKeyCommand { get; set; }
        public IAsyncCommand SaveKeyPadCommand { get; set; }
        public IAsyncCommand FormLoaded { get; set; }
        public ICommand TestBtn { get; set; }
        public ICommand CheatSheetEvent { get; set; }
        public ICommand PauseBtn { get; set; }
        public ICommand WSTBtn { get; set; }
        public IAsyncCommand OpenTempBtn { get; set; }
        public ICommand LoadBtn { get; set; }
        public IAsyncCommand GetPluginName { get; set; }
        public IAsyncCommand PatchFS { get; set; }
        public IAsyncCommand PatchMSFS { get; set; }
        public ICommand OpenTempFolderEvent { get; set; }
        public ICommand OpenOutputFolderEvent { get; set; }
        public ICommand SaveKeyPadEvent { get; set; }
        public IAsyncCommand StartReader { get; set; }
        public IAsyncCommand StopReader { get; set; }
        public IAsyncCommand SpeechToCDUCMD { get; set; }
        public IAsyncCommand RemoveLetsGo { get; set; }
        public IAsyncCommand OpenMSFSPSAddon { get; set; }
        public ICommand EditCat { get; set; }
        public ICommand OpenWebsite { get; set; }
        public ICommand OpenCDUSite { get; set; }
        public ICommand OpenUpgrade { get; set; }
        public ICommand LawandOrder { get; set; }
        public ICommand UploadSimconnected { get; set; }
        public ICommand OpenMyCDUs { get; set; }
        public ICommand JoyStickCategory2 { get; set; }
        public ICommand JoyStickCategory1 { get; set; }
        public ICommand CopyJstick { get; set; }
        public ICommand DelJStick { get; set; }
        public ICommand CopyKeyPad { get; set; }
        public ICommand EditKeypad { get; set; }
        public IAsyncCommand EditTopLabels { get; set; }
        public IAsyncCommand EditBottomLabels { get; set; }
        public ICommand CopyCKeyPad { get; set; }
        public ICommand EditCKeypad { get; set; }
        public IAsyncCommand ApplyLables { get; set; }
        public ICommand SaveCktPad { get; set; }
        public ICommand DelCktPad { get; set; }
        public ICommand CktPrev { get; set; }
        public IAsyncCommand CktTest { get; set; }
        public IAsyncCommand PassCkt { get; set; }
        public ICommand ActionHelpApply { get; set; }
        public ICommand ApplyKeyBinding { get; set; }
        public ICommand KeyboardEvent { get; set; }
        public ICommand PositionCommandWindow { get; set; }
        public IAsyncCommand TestInTeams { get; set; }
        public ICommand AddMode { get; set; }
        public ICommand OpenInfo { get; set; }
        public ICommand OpenAdvancedKeyAction { get; set; }
        public ICommand OpenKeyboardShortcuts { get; set; }
        public ICommand OpenSpeechHelp { get; set; }
        public IAsyncCommand OpenJoyStick { get; set; }
        public ICommand CloseJstick { get; set; }
        public ICommand OpenXi { get; set; }
        public ICommand Calls { get; set; }
        public ICommand CloseXi { get; set; }
        public ICommand OpenSpeech { get; set; }
        public ICommand CloseSpeech { get; set; }
        public ICommand OpenAzureSpeech { get; set; }
        public ICommand CloseAzureSpeech { get; set; }
        public ICommand PlaySConnect { get; set; }
        public ICommand OpenPluginWizard { get; set; }
        public ICommand OpenPayPal { get; set; }
        public ICommand CktTestClose { get; set; }
        public ICommand DeleteShiftMode { get; set; }
        public ICommand AddShiftMode { get; set; }
        public ICommand ExportLogs { get; set; }
        public ICommand AddECommand { get; set; }
        public ICommand OpenCKTInfo { get; set; }
        public ICommand OpenCKTPad { get; set; }
        public ICommand OpenAutoWriter { get; set; }
        public ICommand OpenCDUCheatSheet { get; set; }
        public ICommand CloseJstick1 { get; set; }
        public ICommand PlaywithSharp { get; set; }
        public ICommand CloseBaloVidView { get; set; }
        public ICommand OpenATCIcon { get; set; }
        public ICommand OpenExternalAircraft { get; set; }
        public ICommand OpenCDUCrossComs { get; set; }
        public ICommand SetAlwaysOnTop { get; set; }
        public ICommand PlayNextSong { get; set; }
        public ICommand PlaySong { get; set; }
        public ICommand BackSpaceClick { get; set; }
        public ICommand SetJoystick { get; set; }
        public ICommand SetCalls { get; set; }
        public IAsyncCommand ResetToDefaults { get; set; }
        public IAsyncCommand AddShiftMo { get; set; }
        public ICommand PlayScrollerMsg { get; set; }
        public ICommand StopScrollerMsg { get; set; }
        public ICommand EditPreview { get; set; }
        public ICommand AcceptEdits { get; set; }
        public ICommand CancelEdits { get; set; }
        public ICommand OpenWordFinder { get; set; }
        public ICommand SelectCDUType { get; set; }
        public ICommand SelectHns { get; set; }
        public ICommand OpenSuper { get; set; }
        public ICommand ShowSuperInfo { get; set; }
        public ICommand ShowNewAI { get; set; }
        public ICommand OpenParallel { get; set; }
        public ICommand AddAbackTask { get; set; }
        public ICommand APressTask { get; set; }
        public ICommand InsertPoints { get; set; }
        public ICommand RemovePoints { get; set; }
        public ICommand AbackTaskHelp { get; set; }
        public ICommand OpenHelpAllocation { get; set; }
        public ICommand AddAsim { get; set; }
        public ICommand AddAEvent { get; set; }
        public ICommand CopyAsim { get; set; }
        public ICommand CopyAEvent { get; set; }
        public ICommand DelAsim { get; set; }
        public ICommand DelAEvent { get; set; }
        public ICommand PlugHelp { get; set; }
        /// <summary>
        /// Every wrapper property below follows the same rule. The setter stores the value and then
        /// always raises PropertyChanged with the caller's member name, even when the new value
        /// equals the old one. Assigning the same value again still refreshes bindings and reruns
        /// any handler listening for that property.
        /// </summary>
        public ICollectionView MainCmdsView { get => _mainCmdsView; set { _mainCmdsView = value; OnPropertyChanged(); } }
        public ICollectionView MSFSCmdsView { get => _msfsCmdsView; set { _msfsCmdsView = value; OnPropertyChanged(); } }
        public ICollectionView FSCatCmdsView { get => _fsCatCmdsView; set { _fsCatCmdsView = value; OnPropertyChanged(); } }
        public ICollectionView XPCatCmdsView { get => _xpCatCmdsView; set { _xpCatCmdsView = value; OnPropertyChanged(); } }
        public ICollectionView JSDefCmdsView { get => _jsDefCmdsView; set { _jsDefCmdsView = value; OnPropertyChanged(); } }
        public ICollectionView JSCatCmdsView { get => _jsCatCmdsView; set { _jsCatCmdsView = value; OnPropertyChanged(); } }
        public ICollectionView CatListView { get => _catListView; set { _catListView = value; OnPropertyChanged(); } }
        public string ActionHelpTxt { get => _actionHelpTxt; set { _actionHelpTxt = value; OnPropertyChanged(); } }
        public ECommand ECommandToAdd { get => _eCommandToAdd; set { _eCommandToAdd = value; OnPropertyChanged(); } }
        public bool EEventSelected { get => _eEventSelected; set { _eEventSelected = value; OnPropertyChanged(); } }
        public bool EActionSelected { get => _eActionSelected; set { _eActionSelected = value; OnPropertyChanged(); } }
        public bool EEventSelected2 { get => _eEventSelected2; set { _eEventSelected2 = value; OnPropertyChanged(); } }
        public bool EActionSelected2 { get => _eActionSelected2; set { _eActionSelected2 = value; OnPropertyChanged(); } }
        public bool EActionChecked2 { get => _eActionChecked2; set { _eActionChecked2 = value; OnPropertyChanged(); } }
        public bool EActionChecked3 { get => _eActionChecked3; set { _eActionChecked3 = value; OnPropertyChanged(); } }
        public bool EActionSelected3 { get => _eActionSelected3; set { _eActionSelected3 = value; OnPropertyChanged(); } }
        public string EditLetter { get => _editLetter; set { _editLetter = value; OnPropertyChanged(); } }
        /// <summary>
        /// The Controller is the SharpDX XInput wrapper. Its UserIndex selects which of the four
        /// XInput slots it reads.
        /// </summary>
        public Controller EController1 { get => _eController1; set { _eController1 = value; OnPropertyChanged(); } }
        /// <summary>
        /// A default UserIndex is the enum's zero value, so a fresh instance points at that slot
        /// until something sets it.
        /// </summary>
        public UserIndex EController1UserIndex { get => _eController1UserIndex; set { _eController1UserIndex = value; OnPropertyChanged(); } }
        public bool EController1Connected { get => _eController1Connected; set { _eController1Connected = value; OnPropertyChanged(); } }
        public bool EController1ControllerThreadExit { get => _eController1ControllerThreadExit; set { _eController1ControllerThreadExit = value; OnPropertyChanged(); } }
        public bool EController1CommonPropertiesChanged { get => _eController1CommonPropertiesChanged; set { _eController1CommonPropertiesChanged = value; OnPropertyChanged(); } }
        public bool EController1GamepadPropertiesChanged { get => _eController1GamepadPropertiesChanged; set { _eController1GamepadPropertiesChanged = value; OnPropertyChanged(); } }
        public bool EController1BatteryPropertiesChanged { get => _eController1BatteryPropertiesChanged; set { _eController1BatteryPropertiesChanged = value; OnPropertyChanged(); } }
        public bool EController1KeystrokePropertiesChanged { get => _eController1KeystrokePropertiesChanged; set { _eController1KeystrokePropertiesChanged = value; OnPropertyChanged(); } }
        public bool EController1CapabilitiesPropertiesChanged { get => _eController1CapabilitiesPropertiesChanged; set { _eController1CapabilitiesPropertiesChanged = value; OnPropertyChanged(); } }
        public string EController1State { get => _eController1State; set { _eController1State = value; OnPropertyChanged(); } }
        /// <summary>
        /// E1Joystick and E2Joystick are DirectInput devices. Replacing one through this setter
        /// does not dispose the previous device.
        /// </summary>
        public Joystick E1Joystick { get => _e1Joystick; set { _e1Joystick = value; OnPropertyChanged(); } }
        public Joystick E2Joystick { get => _e2Joystick; set { _e2Joystick = value; OnPropertyChanged(); } }
        public int CommonPropertiesConnections { get => _commonPropertiesConnections; set { _commonPropertiesConnections = value; OnPropertyChanged(); } }
        public int EController1CapabilitiesPropertiesSubType { get => _eController1CapabilitiesPropertiesSubType; set { _eController1CapabilitiesPropertiesSubType = value; OnPropertyChanged(); } }
        public bool E1JoystickConnected { get => _e1JoystickConnected; set { _e1JoystickConnected = value; OnPropertyChanged(); } }
        public bool E2JoystickConnected { get => _e2JoystickConnected; set { _e2JoystickConnected = value; OnPropertyChanged(); } }
        public bool E1JoystickPoll { get => _e1JoystickPoll; set { _e1JoystickPoll = value; OnPropertyChanged(); } }
        public string E1JoystickState { get => _e1JoystickState; set { _e1JoystickState = value; OnPropertyChanged(); } }
        public bool E2JoystickPoll { get => _e2JoystickPoll; set { _e2JoystickPoll = value; OnPropertyChanged(); } }
        public bool E1Pause { get => _e1Pause; set { _e1Pause = value; OnPropertyChanged(); } }
        public bool E1JoyNeg { get => _e1JoyNeg; set { _e1JoyNeg = value; OnPropertyChanged(); } }
        /// <summary>
        /// Only replacing the whole list is reported. Adding a Guid to the existing list raises no
        /// notification.
        /// </summary>
        public List<Guid> E1JoyGuid { get => _e1JoyGuid; set { _e1JoyGuid = value; OnPropertyChanged(); } }
        public bool LeftShiftKeyDown { get => _leftShiftKeyDown; set { _leftShiftKeyDown = value; OnPropertyChanged(); } }
        public bool RightShiftKeyDown { get => _rightShiftKeyDown; set { _rightShiftKeyDown = value; OnPropertyChanged(); } }
        public bool StatusBarVisible { get => _statusBarVisible; set { _statusBarVisible = value; OnPropertyChanged(); } }
        public bool StopStrollText { get => _stopStrollText; set { _stopStrollText = value; OnPropertyChanged(); } }
        public string ScrollUpDown { get => _scrollUpDown; set { _scrollUpDown = value; OnPropertyChanged(); } }
        public bool Modeexecute { get => _modeexecute; set { _modeexecute = value; OnPropertyChanged(); } }
        public bool Applyingmodekeys { get => _applyingmodekeys; set { _applyingmodekeys = value; OnPropertyChanged(); } }
        public bool Noreleaseaction { get => _noreleaseaction; set { _noreleaseaction = value; OnPropertyChanged(); } }
        /// <summary>
        /// KeyPressManager is a plain int, so increments and decrements are unchecked and wrap past
        /// int.MaxValue.
        /// </summary>
        public int KeyPressManager { get => _keyPressManager; set { _keyPressManager = value; OnPropertyChanged(); } }
        public string LastCharacterDeleted { get => _lastCharacterDeleted; set { _lastCharacterDeleted = value; OnPropertyChanged(); } }
        public string ErrorBoxSelected { get => _errorBoxSelected; set { _errorBoxSelected = value; OnPropertyChanged(); } }
        public string CallLetter { get => _callLetter; set { _callLetter = value; OnPropertyChanged(); } }
        public bool ResetGP { get => _resetGP; set { _resetGP = value; OnPropertyChanged(); } }
        public bool TestSound { get => _testSound; set { _testSound = value; OnPropertyChanged(); } }
        public bool xclose { get => _xclose; set { _xclose = value; OnPropertyChanged(); } }
        public GPDetail CurrentGPDetail { get => _currentGPDetail; set { _currentGPDetail = value; OnPropertyChanged(); } }
        public ECommand.EAction GPDetailActionEdit { get => _gpDetailActionEdit; set { _gpDetailActionEdit = value; OnPropertyChanged(); } }
        public ECommand.EAction EactionToEdit { get => _eactionToEdit; set { _eactionToEdit = value; OnPropertyChanged(); } }
        public ECommand.EAction EactionToEdit2 { get => _eactionToEdit2; set { _eactionToEdit2 = value; OnPropertyChanged(); } }
        public string ActionListText { get => _actionListText; set { _actionListText = value; OnPropertyChanged(); } }
        public string E1Status { get => _e1Status; set { _e1Status = value; OnPropertyChanged(); } }
        public int ShiftModeStatus { get => _shiftModeStatus; set { _shiftModeStatus = value; OnPropertyChanged(); } }
        /// <summary>
        /// The four FRMECAM values start at 0.0, so a window sized from them before they are set
        /// has zero width and height.
        /// </summary>
        public double FRMECAM_LEFT { get => _frmecamLeft; set { _frmecamLeft = value; OnPropertyChanged(); } }
        public double FRMECAM_TOP { get => _frmecamTop; set { _frmecamTop = value; OnPropertyChanged(); } }
        public double FRMECAM_WIDTH { get => _frmecamWidth; set { _frmecamWidth = value; OnPropertyChanged(); } }
        public double FRMECAM_HEIGHT { get => _frmecamHeight; set { _frmecamHeight = value; OnPropertyChanged(); } }
        public bool HelpCourse { get => _helpCourse; set { _helpCourse = value; OnPropertyChanged(); } }
        public bool SpeedHelp { get => _speedHelp; set { _speedHelp = value; OnPropertyChanged(); } }
        public bool DepartingRunway { get => _departingRunway; set { _departingRunway = value; OnPropertyChanged(); } }
        public bool Km { get => _km; set { _km = value; OnPropertyChanged(); } }
        public bool POS { get => _pos; set { _pos = value; OnPropertyChanged(); } }
        public bool Fuel { get => _fuel; set { _fuel = value; OnPropertyChanged(); } }
        public bool SetAltimeter { get => _setAltimeter; set { _setAltimeter = value; OnPropertyChanged(); } }
        public bool SelectNavAid { get => _selectNavAid; set { _selectNavAid = value; OnPropertyChanged(); } }
        public bool CDUMENU { get => _cduMenu; set { _cduMenu = value; OnPropertyChanged(); } }
        public bool LAB { get => _lab; set { _lab = value; OnPropertyChanged(); } }
        public bool NegThreeLetter { get => _negThreeLetter; set { _negThreeLetter = value; OnPropertyChanged(); } }
        public bool InsertPlanner { get => _insertPlanner; set { _insertPlanner = value; OnPropertyChanged(); } }
        public bool RemovePlanner { get => _removePlanner; set { _removePlanner = value; OnPropertyChanged(); } }
        public bool HelpAllocation { get => _helpAllocation; set { _helpAllocation = value; OnPropertyChanged(); } }
        public bool ExportSim { get => _exportSim; set { _exportSim = value; OnPropertyChanged(); } }
        public bool Hns { get => _hns; set { _hns = value; OnPropertyChanged(); } }
        public bool ShowSuper { get => _showSuper; set { _showSuper = value; OnPropertyChanged(); } }
        public bool ShowExperimental { get => _showExperimental; set { _showExperimental = value; OnPropertyChanged(); } }
        public bool Parallel { get => _parallel; set { _parallel = value; OnPropertyChanged(); } }
        public string LabelRows { get => _labelRows; set { _labelRows = value; OnPropertyChanged(); } }
        public string DataRows { get => _dataRows; set { _dataRows = value; OnPropertyChanged(); } }
        public ModeModel CurrentModes { get => _currentModes; set { _currentModes = value; OnPropertyChanged(); } }
        public GPDetail CurrentKeyPOG { get => _currentKeyPOG; set { _currentKeyPOG = value; OnPropertyChanged(); } }
        public string CkLLT { get => _ckLLT; set { _ckLLT = value; OnPropertyChanged(); } }
        public string CkLLTR { get => _ckLLTR; set { _ckLLTR = value; OnPropertyChanged(); } }
        public string C_D_U_Type { get => _cduType; set { _cduType = value; OnPropertyChanged(); } }
        public bool CaptureVoice { get => _captureVoice; set { _captureVoice = value; OnPropertyChanged(); } }
        public string SelectedRecognitionWord { get => _selectedRecognitionWord; set { _selectedRecognitionWord = value; OnPropertyChanged(); } }
        public ECommand SuperECommand { get => _superECommand; set { _superECommand = value; OnPropertyChanged(); } }
        public ECommand SuperECommand2 { get => _superECommand2; set { _superECommand2 = value; OnPropertyChanged(); } }
        public ECommand SuperECommand3 { get => _superECommand3; set { _superECommand3 = value; OnPropertyChanged(); } }
        public ECommand SuperECommand4 { get => _superECommand4; set { _superECommand4 = value; OnPropertyChanged(); } }
        public ECommand SuperECommand5 { get => _superECommand5; set { _superECommand5 = value; OnPropertyChanged(); } }
        public string SuperLetter { get => _superLetter; set { _superLetter = value; OnPropertyChanged(); } }
        public string SuperEvent { get => _superEvent; set { _superEvent = value; OnPropertyChanged(); } }
        public bool SEventSelected { get => _sEventSelected; set { _sEventSelected = value; OnPropertyChanged(); } }
        public bool SActionSelected { get => _sActionSelected; set { _sActionSelected = value; OnPropertyChanged(); } }
        public bool SSelected { get => _sSelected; set { _sSelected = value; OnPropertyChanged(); } }
        public string SuperTopLabel { get => _superTopLabel; set { _superTopLabel = value; OnPropertyChanged(); } }
        public GPDetail CurrentSuperModel { get => _currentSuperModel; set { _currentSuperModel = value; OnPropertyChanged(); } }
        public ModeModel CurrentSuperMode { get => _currentSuperMode; set { _currentSuperMode = value; OnPropertyChanged(); } }
        public bool Supersystem { get => _supersystem; set { _supersystem = value; OnPropertyChanged(); } }
        public GPDetail CurrentShiftMode { get => _currentShiftMode; set { _currentShiftMode = value; OnPropertyChanged(); } }
        public ECommand AddNewECommand { get => _addNewECommand; set { _addNewECommand = value; OnPropertyChanged(); } }

        public ECommand abackTaskCommand { get => _abackTaskCommand; set { _abackTaskCommand = value; OnPropertyChanged(); } }
        public ECommand repeatTaskCommand { get => _repeatTaskCommand; set { _repeatTaskCommand = value; OnPropertyChanged(); } }
        public ECommand.EAction aBackAction { get => _aBackAction; set { _aBackAction = value; OnPropertyChanged(); } }
        public ECommand newAsimECommand { get => _newAsimECommand; set { _newAsimECommand = value; OnPropertyChanged(); } }
        public Category newAsimEventCat { get => _newAsimEventCat; set { _newAsimEventCat = value; OnPropertyChanged(); } }
        public Category newAsimActionCat { get => _newAsimActionCat; set { _newAsimActionCat = value; OnPropertyChanged(); } }
        public bool WinFSOnly { get => _winFSOnly; set { _winFSOnly = value; OnPropertyChanged(); } }
        public ECommand.EAction setEditActionCat { get => _setEditActionCat; set { _setEditActionCat = value; OnPropertyChanged(); } }
        public ECommand setEditAsimECommand { get => _setEditAsimECommand; set { _setEditAsimECommand = value; OnPropertyChanged(); } }
        public string setEditLetter { get => _setEditLetter; set { _setEditLetter = value; OnPropertyChanged(); } }
        public string SetActionListText { get => _setActionListText; set { _setActionListText = value; OnPropertyChanged(); } }
        public ECommand setDeleteAsimECommand { get => _setDeleteAsimECommand; set { _setDeleteAsimECommand = value; OnPropertyChanged(); } }
        public string setDeleteLetter { get => _setDeleteLetter; set { _setDeleteLetter = value; OnPropertyChanged(); } }
        /// <summary>
        /// The selection indices start at 0 rather than -1. Bound to a selector before any
        /// assignment, they select the first item.
        /// </summary>
        public int selectedBIndex { get => _selectedBIndex; set { _selectedBIndex = value; OnPropertyChanged(); } }
        public int selectedBDataIndex { get => _selectedBDataIndex; set { _selectedBDataIndex = value; OnPropertyChanged(); } }
        public int selectedBHLabelIndex { get => _selectedBHLabelIndex; set { _selectedBHLabelIndex = value; OnPropertyChanged(); } }
        public int selectedBHDataIndex { get => _selectedBHDataIndex; set { _selectedBHDataIndex = value; OnPropertyChanged(); } }
        public int selectedCIndex { get => _selectedCIndex; set { _selectedCIndex = value; OnPropertyChanged(); } }
        public int selectedCDataIndex { get => _selectedCDataIndex; set { _selectedCDataIndex = value; OnPropertyChanged(); } }
        public int selectedCHLabelIndex { get => _selectedCHLabelIndex; set { _selectedCHLabelIndex = value; OnPropertyChanged(); } }
        public int selectedCHDataIndex { get => _selectedCHDataIndex; set { _selectedCHDataIndex = value; OnPropertyChanged(); } }
        public int selectedDIndex { get => _selectedDIndex; set { _selectedDIndex = value; OnPropertyChanged(); } }
        public int selectedDDataIndex { get => _selectedDDataIndex; set { _selectedDDataIndex = value; OnPropertyChanged(); } }
        public int selectedDHLabelIndex { get => _selectedDHLabelIndex; set { _selectedDHLabelIndex = value; OnPropertyChanged(); } }
        public int selectedDHDataIndex { get => _selectedDHDataIndex; set { _selectedDHDataIndex = value; OnPropertyChanged(); } }
        /// <summary>
        /// shiftMode and shiftMode1 are separate ints, and neither setter limits the range it
        /// accepts.
        /// </summary>
        public int shiftMode { get => _shiftMode; set { _shiftMode = value; OnPropertyChanged(); } }
        public int shiftMode1 { get => _shiftMode1; set { _shiftMode1 = value; OnPropertyChanged(); } }
        public bool IsTestMode { get => _isTestMode; set { _isTestMode = value; OnPropertyChanged(); } }
        public bool TestingFS { get => _testingFS; set { _testingFS = value; OnPropertyChanged(); } }
        public bool ExportingTest { get => _exportingTest; set { _exportingTest = value; OnPropertyChanged(); } }
        public bool StartWSTest { get => _startWSTest; set { _startWSTest = value; OnPropertyChanged(); } }
        public bool Shift { get => _shift; set { _shift = value; OnPropertyChanged(); } }
        public bool Shift2 { get => _shift2; set { _shift2 = value; OnPropertyChanged(); } }
        public bool Shift3 { get => _shift3; set { _shift3 = value; OnPropertyChanged(); } }
        /// <summary>
        /// Each Mdown flag is an independent bool with its own notification. Nothing here keeps
        /// them mutually exclusive.
        /// </summary>
        public bool Mdown1 { get => _mdown1; set { _mdown1 = value; OnPropertyChanged(); } }
        public bool Mdown2 { get => _mdown2; set { _mdown2 = value; OnPropertyChanged(); } }
        public bool Mdown3 { get => _mdown3; set { _mdown3 = value; OnPropertyChanged(); } }
        public bool Mdown4 { get => _mdown4; set { _mdown4 = value; OnPropertyChanged(); } }
        public bool Mdown5 { get => _mdown5; set { _mdown5 = value; OnPropertyChanged(); } }
        public bool Mdown6 { get => _mdown6; set { _mdown6 = value; OnPropertyChanged(); } }
        public bool Mdown7 { get => _mdown7; set { _mdown7 = value; OnPropertyChanged(); } }
        public bool Mdown8 { get => _mdown8; set { _mdown8 = value; OnPropertyChanged(); } }
        public bool Mdown9 { get => _mdown9; set { _mdown9 = value; OnPropertyChanged(); } }
        public bool Mdown10 { get => _mdown10; set { _mdown10 = value; OnPropertyChanged(); } }
        public bool Mdown11 { get => _mdown11; set { _mdown11 = value; OnPropertyChanged(); } }
        public bool Mdown12 { get => _mdown12; set { _mdown12 = value; OnPropertyChanged(); } }
        public bool Mdown13 { get => _mdown13; set { _mdown13 = value; OnPropertyChanged(); } }
        public bool Mdown14 { get => _mdown14; set { _mdown14 = value; OnPropertyChanged(); } }
        public bool Mdown15 { get => _mdown15; set { _mdown15 = value; OnPropertyChanged(); } }
        public bool Mdown16 { get => _mdown16; set { _mdown16 = value; OnPropertyChanged(); } }
        public bool Mdown17 { get => _mdown17; set { _mdown17 = value; OnPropertyChanged(); } }
        public bool Mdown18 { get => _mdown18; set { _mdown18 = value; OnPropertyChanged(); } }
        public bool Mdown19 { get => _mdown19; set { _mdown19 = value; OnPropertyChanged(); } }
        public bool Mdown20 { get => _mdown20; set { _mdown20 = value; OnPropertyChanged(); } }
        public bool Mdown21 { get => _mdown21; set { _mdown21 = value; OnPropertyChanged(); } }
        public bool Mdown22 { get => _mdown22; set { _mdown22 = value; OnPropertyChanged(); } }
        public bool Mdown23 { get => _mdown23; set { _mdown23 = value; OnPropertyChanged(); } }
        public bool Mdown24 { get => _mdown24; set { _mdown24 = value; OnPropertyChanged(); } }
        public bool Mdown25 { get => _mdown25; set { _mdown25 = value; OnPropertyChanged(); } }
        public bool Mdown26 { get => _mdown26; set { _mdown26 = value; OnPropertyChanged(); } }
        public bool Mdown27 { get => _mdown27; set { _mdown27 = value; OnPropertyChanged(); } }
        public bool Mdown28 { get => _mdown28; set { _mdown28 = value; OnPropertyChanged(); } }
        public bool Mdown29 { get => _mdown29; set { _mdown29 = value; OnPropertyChanged(); } }
        public bool Mdown30 { get => _mdown30; set { _mdown30 = value; OnPropertyChanged(); } }
        public bool Mdown31 { get => _mdown31; set { _mdown31 = value; OnPropertyChanged(); } }
        public bool Mdown32 { get => _mdown32; set { _mdown32 = value; OnPropertyChanged(); } }
        public bool Mdown33 { get => _mdown33; set { _mdown33 = value; OnPropertyChanged(); } }
        public bool Mdown34 { get => _mdown34; set { _mdown34 = value; OnPropertyChanged(); } }
        public bool Mdown35 { get => _mdown35; set { _mdown35 = value; OnPropertyChanged(); } }
        public bool Mdown36 { get => _mdown36; set { _mdown36 = value; OnPropertyChanged(); } }
        public bool Mdown37 { get => _mdown37; set { _mdown37 = value; OnPropertyChanged(); } }
        public bool Mdown38 { get => _mdown38; set { _mdown38 = value; OnPropertyChanged(); } }
        public bool Mdown39 { get => _mdown39; set { _mdown39 = value; OnPropertyChanged(); } }
        public bool Mdown40 { get => _mdown40; set { _mdown40 = value; OnPropertyChanged(); } }
        public bool Mdown41 { get => _mdown41; set { _mdown41 = value; OnPropertyChanged(); } }
        public bool Mdown42 { get => _mdown42; set { _mdown42 = value; OnPropertyChanged(); } }
        public bool Mdown43 { get => _mdown43; set { _mdown43 = value; OnPropertyChanged(); } }
        public bool Mdown44 { get => _mdown44; set { _mdown44 = value; OnPropertyChanged(); } }
        public bool Mdown45 { get => _mdown45; set { _mdown45 = value; OnPropertyChanged(); } }
        public bool Mdown46 { get => _mdown46; set { _mdown46 = value; OnPropertyChanged(); } }
        public bool Mdown47 { get => _mdown47; set { _mdown47 = value; OnPropertyChanged(); } }
        public bool Mdown48 { get => _mdown48; set { _mdown48 = value; OnPropertyChanged(); } }
        public bool Mdown49 { get => _mdown49; set { _mdown49 = value; OnPropertyChanged(); } }
        public bool Mdown50 { get => _mdown50; set { _mdown50 = value; OnPropertyChanged(); } }
        public bool Mdown51 { get => _mdown51; set { _mdown51 = value; OnPropertyChanged(); } }
        public bool Mdown52 { get => _mdown52; set { _mdown52 = value; OnPropertyChanged(); } }
        public bool Mdown53 { get => _mdown53; set { _mdown53 = value; OnPropertyChanged(); } }
        public bool Mdown54 { get => _mdown54; set { _mdown54 = value; OnPropertyChanged(); } }
        public bool Mdown55 { get => _mdown55; set { _mdown55 = value; OnPropertyChanged(); } }
        public bool Mdown56 { get => _mdown56; set { _mdown56 = value; OnPropertyChanged(); } }
        public bool Mdown57 { get => _mdown57; set { _mdown57 = value; OnPropertyChanged(); } }
        public bool Mdown58 { get => _mdown58; set { _mdown58 = value; OnPropertyChanged(); } }
        public bool Mdown59 { get => _mdown59; set { _mdown59 = value; OnPropertyChanged(); } }
        public bool Mdown60 { get => _mdown60; set { _mdown60 = value; OnPropertyChanged(); } }
        public bool Mdown61 { get => _mdown61; set { _mdown61 = value; OnPropertyChanged(); } }
        public bool Mdown62 { get => _mdown62; set { _mdown62 = value; OnPropertyChanged(); } }
        public bool Mdown63 { get => _mdown63; set { _mdown63 = value; OnPropertyChanged(); } }
        public bool Mdown64 { get => _mdown64; set { _mdown64 = value; OnPropertyChanged(); } }
        public bool Mdown65 { get => _mdown65; set { _mdown65 = value; OnPropertyChanged(); } }
        public bool Mdown66 { get => _mdown66; set { _mdown66 = value; OnPropertyChanged(); } }
        public bool Mdown67 { get => _mdown67; set { _mdown67 = value; OnPropertyChanged(); } }
        public bool Mdown68 { get => _mdown68; set { _mdown68 = value; OnPropertyChanged(); } }
        public bool Mdown69 { get => _mdown69; set { _mdown69 = value; OnPropertyChanged(); } }
        public bool Mdown70 { get => _mdown70; set { _mdown70 = value; OnPropertyChanged(); } }
        public bool Mdown71 { get => _mdown71; set { _mdown71 = value; OnPropertyChanged(); } }
        /// <summary>
        /// LEDMODE sits between Mdown71 and Mdown72 in the declaration order. Declaration order has
        /// no effect on binding or notification, so nothing depends on where it appears.
        /// </summary>
        public bool LEDMODE { get => _ledMode; set { _ledMode = value; OnPropertyChanged(); } }
        public bool Mdown72 { get => _mdown72; set { _mdown72 = value; OnPropertyChanged(); } }
        public bool Mdown73 { get => _mdown73; set { _mdown73 = value; OnPropertyChanged(); } }
        public bool Mdown74 { get => _mdown74; set { _mdown74 = value; OnPropertyChanged(); } }
        /// <summary>
        /// The brush properties start as null. Bindings on them show no brush until one is
        /// assigned.
        /// </summary>
        public System.Windows.Media.Brush BlackBrush { get => _blackBrush; set { _blackBrush = value; OnPropertyChanged(); } }
        public System.Windows.Media.Brush BlueBrush { get => _blueBrush; set { _blueBrush = value; OnPropertyChanged(); } }
        public System.Windows.Media.Brush RedBrush { get => _redBrush; set { _redBrush = value; OnPropertyChanged(); } }
        public System.Windows.Media.Brush GrayBrush { get => _grayBrush; set { _grayBrush = value; OnPropertyChanged(); } }
        public System.Windows.Media.Brush GreenBrush { get => _greenBrush; set { _greenBrush = value; OnPropertyChanged(); } }
        public System.Windows.Media.Brush YellowBrush { get => _yellowBrush; set { _yellowBrush = value; OnPropertyChanged(); } }
        public System.Windows.Media.Brush WhiteBrush { get => _whiteBrush; set { _whiteBrush = value; OnPropertyChanged(); } }
        public string datagridelements { get => _datagridelements; set { _datagridelements = value; OnPropertyChanged(); } }
        public bool jkrn { get => _jkrn; set { _jkrn = value; OnPropertyChanged(); } }
        public bool vmf { get => _vmf; set { _vmf = value; OnPropertyChanged(); } }
        public bool TerrainMapActive { get => _terrainMapActive; set { _terrainMapActive = value; OnPropertyChanged(); } }
        public bool LinkingEvent { get => _linkingEvent; set { _linkingEvent = value; OnPropertyChanged(); } }
        public bool LinkingEvent2 { get => _linkingEvent2; set { _linkingEvent2 = value; OnPropertyChanged(); } }
        public bool LinkingEvent3 { get => _linkingEvent3; set { _linkingEvent3 = value; OnPropertyChanged(); } }
        public bool LinkingEvent4 { get => _linkingEvent4; set { _linkingEvent4 = value; OnPropertyChanged(); } }
        public bool OpenCodeinBrowser { get => _openCodeinBrowser; set { _openCodeinBrowser = value; OnPropertyChanged(); } }
        public bool OpenMainView { get => _openMainView; set { _openMainView = value; OnPropertyChanged(); } }
        public bool LedHelpTimerKeyPress { get => _ledHelpTimerKeyPress; set { _ledHelpTimerKeyPress = value; OnPropertyChanged(); } }
        public string AltCodeLetter { get => _altCodeLetter; set { _altCodeLetter = value; OnPropertyChanged(); } }
        public bool mctrl { get => _mctrl; set { _mctrl = value; OnPropertyChanged(); } }
        public bool fitOnScreen { get => _fitOnScreen; set { _fitOnScreen = value; OnPropertyChanged(); } }
        public bool backSpacePress { get => _backSpacePress; set { _backSpacePress = value; OnPropertyChanged(); } }
        public bool magspeedp { get => _magspeedp; set { _magspeedp = value; OnPropertyChanged(); } }
        public bool magspeedm { get => _magspeedm; set { _magspeedm = value; OnPropertyChanged(); } }
        public bool magsysp { get => _magsysp; set { _magsysp = value; OnPropertyChanged(); } }
        public bool magsysm { get => _magsysm; set { _magsysm = value; OnPropertyChanged(); } }
        public bool magfuelp { get => _magfuelp; set { _magfuelp = value; OnPropertyChanged(); } }
        public bool magfuelm { get => _magfuelm; set { _magfuelm = value; OnPropertyChanged(); } }
        public bool magfz { get => _magfz; set { _magfz = value; OnPropertyChanged(); } }
        public bool magz { get => _magz; set { _magz = value; OnPropertyChanged(); } }
        public bool magpb { get => _magpb; set { _magpb = value; OnPropertyChanged(); } }
        public bool magmenu { get => _magmenu; set { _magmenu = value; OnPropertyChanged(); } }
        public bool mapred { get => _mapred; set { _mapred = value; OnPropertyChanged(); } }
        public bool mapb1 { get => _mapb1; set { _mapb1 = value; OnPropertyChanged(); } }
        public bool mapb2 { get => _mapb2; set { _mapb2 = value; OnPropertyChanged(); } }
        public bool mapb3 { get => _mapb3; set { _mapb3 = value; OnPropertyChanged(); } }
        public bool mapzoomp { get => _mapzoomp; set { _mapzoomp = value; OnPropertyChanged(); } }
        public bool mapzoomm { get => _mapzoomm; set { _mapzoomm = value; OnPropertyChanged(); } }
        /// <summary>
        /// movCode starts as null, not as an empty string.
        /// </summary>
        public string movCode { get => _movCode; set { _movCode = value; OnPropertyChanged(); } }
        public bool FirstMovementPass { get => _firstMovementPass; set { _firstMovementPass = value; OnPropertyChanged(); } }
        public bool processExists { get => _processExists; set { _processExists = value; OnPropertyChanged(); } }
        /// <summary>
        /// Made by StartTasksListening for the culture of the settings' AppLang.
        /// </summary>
        private SpeechRecognitionEngine _recognizer;
        /// <summary>
        /// The navigation store goes to the base class. Every other member set here is created
        /// fresh for each view model instance.
        /// </summary>
        public PluginDesignerViewModel(NavigationStore navigationStore) : base(navigationStore)
        {
            // The timers are only constructed here. No interval, Tick handler or Start is set, so
            // none of them fires until code elsewhere configures and starts it.
            _timer1 = new DispatcherTimer();
            _timer2 = new DispatcherTimer();
            SetError = new Helpers.ErrorHelper();
            _dialogService = new WindowDialogService();
            // A single JoystickHelper is shared by both joystick slots and by the gamepad polling.
            joystickHelper = new JoystickHelper();

            // DispatcherTimer ticks on the dispatcher of the thread that created it. Joystick and
            // gamepad polling therefore runs on the UI thread, provided this view model is built
            // there. A slow poll handler delays UI work.
            Joy1PollTimer = new DispatcherTimer();
            Joy2PollTimer = new DispatcherTimer();
            XBoxPollTimer = new DispatcherTimer();

            // This check runs last in the constructor, after the timers, helpers and dialog
            // service exist. Anything ErrorMessageBox touches among those fields is therefore
            // already initialised.
            try
            {
                // Licence gate. Each row of the WMI Win32_ComputerSystemProduct class is checked
                // by running its UUID through Crypto.Encrypt and comparing the result with one
                // fixed string. Every row that does not match calls ErrorMessageBox, so a machine
                // reporting several rows can trigger it more than once. If the query returns no
                // rows at all, the loop body never runs and ErrorMessageBox is not called.
                ManagementObjectSearcher mos = new ManagementObjectSearcher("select * from Win32_ComputerSystemProduct");

                foreach (ManagementObject mo in mos.Get().Cast<ManagementObject>())
                {
                    // The string comparison is ordinal and case-sensitive. Any change to
                    // Crypto.Encrypt's output or to its second argument changes the result for
                    // every machine. If the "UUID" property is null, ToString throws here, and
                    // that lands in the catch below.
                    if (Crypto.Encrypt(mo["UUID"].ToString(), true) != "ENCRYPTED_LICENSED_MACHINE_ID_PLACEHOLDER")
                    {
                        ErrorMessageBox();
                    }
                }
            }
            catch
            {
                // Any failure in the check reaches this catch and is treated the same way as a
                // mismatch: WMI being unavailable, access being denied, a missing UUID, or an
                // exception thrown inside Crypto.Encrypt. The constructor itself does not rethrow,
                // so the view model is still constructed.
                ErrorMessageBox();
            }

        }
        /// <summary>
        /// Win32 GetCursorPos fills lpPoint with the cursor position in screen coordinates and
        /// returns false on failure. When it returns false, lpPoint should not be used.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(out POINT lpPoint);
    }
}
