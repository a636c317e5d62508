/*
 * Drives voice and controller command input: a System.Speech recognizer matches spoken phrases
 * against a grammar of built-in phrases and local command names. DirectInput joysticks and an
 * XInput controller are polled on DispatcherTimers, while global keyboard and mouse hooks watch
 * keys. CreateCmdEngine must run first: it creates the release timer, copies settings into
 * properties through RefreshSettings and builds the recognizer, then SetGrammers loads the grammar
 * and starts controller polling. Recognized phrases and controller presses queue the matching
 * command objects onto a SmartThreadPool, so command actions run off the recognizer and UI
 * threads. CmdGateOpen decides whether recognized speech is acted on; gate keys or buttons flip
 * it, and the one-shot release timer flips it back after release.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Speech.Recognition;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Amib.Threading;
using Derp;
using TorvoTra.Helpers;
using Microsoft.Win32;
using NAudio.CoreAudioApi;
using Newtonsoft.Json;
using SharpDX;
using SharpDX.DirectInput;
using SharpDX.XInput;
using SimpleWPF.Components;
using InputManager;

namespace TorvoTra.ECORE
{
	/// <summary>
	/// Instance state is rebuilt by RefreshSettings and SetGrammers. The static state below
	/// (Active, Standby, LastCmd and the display flags) is shared by every instance and announced
	/// through static events.
	/// </summary>
	public class CmdEngine : ObservableObject
	{
		/// <summary>
		/// Created in CreateCmdEngine. SetGrammers, FlushGrammers and DisposeCmdEngine all use it,
		/// so none of them may run before CreateCmdEngine has assigned it.
		/// </summary>
		private SpeechRecognitionEngine DeRecog;

		/// <summary>
		/// Raised by UpdateVolume with the capture device's master level as a 0.0 to 1.0 scalar,
		/// always with a null sender.
		/// </summary>
		public event EventHandler<VolumeEventArgs> VolumeChanged;

		/// <summary>
		/// Each static event here is raised by the matching static property setter on every
		/// assignment, even when the value does not change, with a null sender and empty arguments.
		/// </summary>
		public static event EventHandler ActiveChanged;

		public static event EventHandler EBorderChanged;

		public static event EventHandler ShowControllerRefreshChanged;

		public static event EventHandler ShowStbyPicChanged;

		public static event EventHandler ShowActivePicChanged;

		public static event EventHandler ShowPFCLightChanged;

		public static event EventHandler LastCmdChanged;

		public static event EventHandler HTTCPressedChanged;

		public static event EventHandler StandbyChanged;

		public static event EventHandler ShowHTTCIndicatorChanged;

		public static event EventHandler ShowHTTCLightChanged;

		/// <summary>
		/// Shared DirectInput instance from which both joystick devices are created in
		/// ListeningForJoy1 and ListeningForJoy2.
		/// </summary>
		private DirectInput directInput = new DirectInput();

		public string daCulture;

		/// <summary>
		/// Error reporter taken from DalteviaMain.Errors in the constructor; used for a missing
		/// audio device, a missing sound file and playback failures.
		/// </summary>
		public ErrorHelper SetError;

		public static string LastActivePlugin;

		/// <summary>
		/// Recognized commands, controller commands and their sim commands are all queued onto this
		/// pool, which the constructor configures.
		/// </summary>
		public SmartThreadPool dasmartThreadPool;

		/// <summary>
		/// Default capture endpoint, set by SetVolume and read back by UpdateVolume.
		/// </summary>
		private MMDevice defaultDevice;

		/// <summary>
		/// One-shot timer started when a gate key or button is released; OnTimedEvent then sets
		/// CmdGateOpen back. The field is static, so SetTimer on any instance replaces it for all
		/// of them.
		/// </summary>
		private static System.Timers.Timer releaseTimer;

		/// <summary>
		/// Kept in fields so DisposeCmdEngine can unsubscribe the same delegate instances that
		/// CreateCmdEngine subscribed.
		/// </summary>
		private InputManager.KeyboardHook.KeyDownEventHandler downHandler;

		private InputManager.KeyboardHook.KeyUpEventHandler upHandler;

		/// <summary>
		/// Recreated by the ListeningFor setters at CBBReleaseTime intervals; each tick reads one
		/// controller.
		/// </summary>
		public DispatcherTimer Joy1PollTimer;

		public DispatcherTimer Joy2PollTimer;

		public DispatcherTimer XBoxPollTimer;

		private JoystickHelper joystickHelper;

		private string cancelCmd;

		private string cancelCmdMp3;

		/// <summary>
		/// End-silence timeouts in milliseconds, applied to the recognizer in CreateCmdEngine.
		/// </summary>
		private int silenceTimeout;

		private int silenceTimeoutAmbig;

		private string lastSpokenCmd;

		private bool skipKeys;

		private bool cmdExcluded;

		private bool isListening;

		private string appLang;

		private bool pttModeON;

		private bool httcModeON;

		private bool cmdGateOpen;

		private bool httcStatus;

		private string httcMode;

		private string httcKey1;

		private string httcKey2;

		private string httcKey3;

		private string pfcKey;

		/// <summary>
		/// Minimum recognition confidence as a percentage; engine_SpeechRecognized divides it by
		/// 100, so 70 accepts results of 0.70 and above.
		/// </summary>
		private int confLevel;

		/// <summary>
		/// Microphone level as a percentage; SetVolume reads the settings value, not this field.
		/// </summary>
		private int micVolume;

		private string lastAudioInput;

		private string lastSpeechProfile;

		private string standbyCmd;

		private string standbyCmdMp3;

		private string readyCmd;

		private string readyCmdMp3;

		private string quietCmd;

		/// <summary>
		/// Release delay in milliseconds. SetTimer reads the settings value when it builds
		/// releaseTimer, so changing this property later does not change the timer's interval.
		/// </summary>
		private int hTTCReleaseTime;

		private bool oddActive;

		private static bool isActive;

		private static SolidColorBrush eBorder;

		private static bool showControllerRefresh;

		private static bool showStbyPic;

		private static bool showActivePic;

		private static bool showPFCLight;

		private static string lastCmd;

		private static bool httcPressed;

		private static bool isStandby;

		private static bool showHTTCIndicator;

		private static bool showHTTCLight;

		private bool xBoxConnected;

		private string hTTCXboxButton;

		private bool hTTCButtonIsPressed;

		private bool cBBXboxButtonIsPressed;

		private bool cBBXboxButtonIsHold;

		private Controller activeXboxController;

		/// <summary>
		/// XInput slot; ListeningForXBox resets it to UserIndex.One each time listening is turned
		/// on.
		/// </summary>
		private UserIndex index;

		private string joy1BtnPressed;

		private string joy2BtnPressed;

		private bool joy1Connected;

		private bool joy2Connected;

		private string hTTCJoy1Button;

		private string hTTCJoy2Button;

		/// <summary>
		/// Positions in GameControllers found by GetControllers. The ListeningFor setters also use
		/// them as positions in GUIDList, so both lists must keep the same order.
		/// </summary>
		private int joy1Index;

		private int joy2Index;

		private Joystick activeJoystick1;

		private Joystick activeJoystick2;

		/// <summary>
		/// Poll interval in milliseconds for all three controller timers; 500 when the setting is
		/// empty.
		/// </summary>
		private int cBBReleaseTime;

		/// <summary>
		/// Device GUIDs from JoystickHelper, refreshed by GetControllers.
		/// </summary>
		private List<Guid> gUIDList;

		private bool listeningForXBox;

		private bool listeningForJoy1;

		private bool listeningForJoy2;

		private bool cBB1ButtonIsPressed;

		private bool cBB2ButtonIsPressed;

		/// <summary>
		/// Names of keys and of the left mouse button, toggled by the hooks: each key release or
		/// left click adds the name if absent and removes it if present. Starts with LeftAlt and
		/// returns to that on the "Add Command" phrase.
		/// </summary>
		public List<string> StoredKeys { get; private set; }

		/// <summary>
		/// Names of Xbox CBB commands waiting for every button to be released; filled when a Hold
		/// button is pressed.
		/// </summary>
		public List<string> XBoxReleaseList { get; private set; }

		/// <summary>
		/// Joystick CBB commands waiting for their button's release. One list serves both
		/// joysticks, matched by Joy1Button or by Joy2Button.
		/// </summary>
		public List<ECmdLoader> JoyReleaseList { get; private set; }

		/// <summary>
		/// Distinct Xbox button strings named by CBB commands, rebuilt by SetGrammers; a gamepad
		/// state is looked up only when it equals one of these.
		/// </summary>
		public List<string> daXBoxCBBButtons { get; private set; }

		/// <summary>
		/// Joystick button offsets named by CBB commands for either joystick, rebuilt by
		/// SetGrammers.
		/// </summary>
		public List<string> daJoyCBBButtons { get; private set; }

		/// <summary>
		/// Snapshot of App.go_Local.commandList taken by SetGrammers; recognized phrases are looked
		/// up here by EName.
		/// </summary>
		public List<ECmdLoader> daLocalCmdList { get; private set; }

		public List<ECmdLoader> daLocalCBBCmdList { get; private set; }

		public ObservableCollection<Joystick> GameControllers { get; private set; }

		/// <summary>
		/// Reversible commands run most recently. RunDaCmd checks it to decide between running a
		/// command and playing its RevMp3.
		/// </summary>
		public ObservableCollection<string> StoredRevCmds { get; private set; }

		public string CancelCmd
		{
			get
			{
				return cancelCmd;
			}
			set
			{
				OnPropertyChanged(ref cancelCmd, value, "CancelCmd");
			}
		}

		public string CancelCmdMp3
		{
			get
			{
				return cancelCmdMp3;
			}
			set
			{
				OnPropertyChanged(ref cancelCmdMp3, value, "CancelCmdMp3");
			}
		}

		public int SilenceTimeout
		{
			get
			{
				return silenceTimeout;
			}
			set
			{
				OnPropertyChanged(ref silenceTimeout, value, "SilenceTimeout");
			}
		}

		public int SilenceTimeoutAmbig
		{
			get
			{
				return silenceTimeoutAmbig;
			}
			set
			{
				OnPropertyChanged(ref silenceTimeoutAmbig, value, "SilenceTimeoutAmbig");
			}
		}

		public string LastSpokenCmd
		{
			get
			{
				return lastSpokenCmd;
			}
			set
			{
				OnPropertyChanged(ref lastSpokenCmd, value, "LastSpokenCmd");
			}
		}

		public bool SkipKeys
		{
			get
			{
				return skipKeys;
			}
			set
			{
				OnPropertyChanged(ref skipKeys, value, "SkipKeys");
			}
		}

		public bool CmdExcluded
		{
			get
			{
				return cmdExcluded;
			}
			set
			{
				OnPropertyChanged(ref cmdExcluded, value, "CmdExcluded");
			}
		}

		public bool IsListening
		{
			get
			{
				return isListening;
			}
			set
			{
				OnPropertyChanged(ref isListening, value, "IsListening");
			}
		}

		public string AppLang
		{
			get
			{
				return appLang;
			}
			set
			{
				OnPropertyChanged(ref appLang, value, "AppLang");
			}
		}

		public bool PFCModeON
		{
			get
			{
				return pttModeON;
			}
			set
			{
				OnPropertyChanged(ref pttModeON, value, "PFCModeON");
			}
		}

		public bool HTTCModeON
		{
			get
			{
				return httcModeON;
			}
			set
			{
				OnPropertyChanged(ref httcModeON, value, "HTTCModeON");
			}
		}

		public bool CmdGateOpen
		{
			get
			{
				return cmdGateOpen;
			}
			set
			{
				OnPropertyChanged(ref cmdGateOpen, value, "CmdGateOpen");
			}
		}

		public bool HTTCStatus
		{
			get
			{
				return httcStatus;
			}
			set
			{
				OnPropertyChanged(ref httcStatus, value, "HTTCStatus");
			}
		}

		public string HTTCMode
		{
			get
			{
				return httcMode;
			}
			set
			{
				OnPropertyChanged(ref httcMode, value, "HTTCMode");
			}
		}

		public string HTTCKey1
		{
			get
			{
				return httcKey1;
			}
			set
			{
				OnPropertyChanged(ref httcKey1, value, "HTTCKey1");
			}
		}

		public string HTTCKey2
		{
			get
			{
				return httcKey2;
			}
			set
			{
				OnPropertyChanged(ref httcKey2, value, "HTTCKey2");
			}
		}

		public string HTTCKey3
		{
			get
			{
				return httcKey3;
			}
			set
			{
				OnPropertyChanged(ref httcKey3, value, "HTTCKey3");
			}
		}

		public string PFCKey
		{
			get
			{
				return pfcKey;
			}
			set
			{
				OnPropertyChanged(ref pfcKey, value, "PFCKey");
			}
		}

		public int ConfLevel
		{
			get
			{
				return confLevel;
			}
			set
			{
				OnPropertyChanged(ref confLevel, value, "ConfLevel");
			}
		}

		public int MicVolume
		{
			get
			{
				return micVolume;
			}
			set
			{
				OnPropertyChanged(ref micVolume, value, "MicVolume");
			}
		}

		public string LastAudioInput
		{
			get
			{
				return lastAudioInput;
			}
			set
			{
				OnPropertyChanged(ref lastAudioInput, value, "LastAudioInput");
			}
		}

		public string LastSpeechProfile
		{
			get
			{
				return lastSpeechProfile;
			}
			set
			{
				OnPropertyChanged(ref lastSpeechProfile, value, "LastSpeechProfile");
			}
		}

		public string StbyCmd
		{
			get
			{
				return standbyCmd;
			}
			set
			{
				OnPropertyChanged(ref standbyCmd, value, "StbyCmd");
			}
		}

		public string StbyCmdMp3
		{
			get
			{
				return standbyCmdMp3;
			}
			set
			{
				OnPropertyChanged(ref standbyCmdMp3, value, "StbyCmdMp3");
			}
		}

		public string RdyCmd
		{
			get
			{
				return readyCmd;
			}
			set
			{
				OnPropertyChanged(ref readyCmd, value, "RdyCmd");
			}
		}

		public string RdyCmdMp3
		{
			get
			{
				return readyCmdMp3;
			}
			set
			{
				OnPropertyChanged(ref readyCmdMp3, value, "RdyCmdMp3");
			}
		}

		public string QuietCmd
		{
			get
			{
				return quietCmd;
			}
			set
			{
				OnPropertyChanged(ref quietCmd, value, "QuietCmd");
			}
		}

		public int HTTCReleaseTime
		{
			get
			{
				return hTTCReleaseTime;
			}
			set
			{
				OnPropertyChanged(ref hTTCReleaseTime, value, "HTTCReleaseTime");
			}
		}

		public bool ODDActive
		{
			get
			{
				return oddActive;
			}
			set
			{
				OnPropertyChanged(ref oddActive, value, "ODDActive");
			}
		}

		public static bool Active
		{
			get
			{
				return isActive;
			}
			set
			{
				isActive = value;
				CmdEngine.ActiveChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		public static SolidColorBrush EBorder
		{
			get
			{
				return eBorder;
			}
			set
			{
				eBorder = value;
				CmdEngine.EBorderChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		public static bool ShowControllerRefresh
		{
			get
			{
				return showControllerRefresh;
			}
			set
			{
				showControllerRefresh = value;
				CmdEngine.ShowControllerRefreshChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		public static bool ShowStbyPic
		{
			get
			{
				return showStbyPic;
			}
			set
			{
				showStbyPic = value;
				CmdEngine.ShowStbyPicChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		public static bool ShowActivePic
		{
			get
			{
				return showActivePic;
			}
			set
			{
				showActivePic = value;
				CmdEngine.ShowActivePicChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		public static bool ShowPFCLight
		{
			get
			{
				return showPFCLight;
			}
			set
			{
				showPFCLight = value;
				CmdEngine.ShowPFCLightChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		public static string LastCmd
		{
			get
			{
				return lastCmd;
			}
			set
			{
				lastCmd = value;
				CmdEngine.LastCmdChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		public static bool HTTCPressed
		{
			get
			{
				return httcPressed;
			}
			set
			{
				httcPressed = value;
				CmdEngine.HTTCPressedChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		public static bool Standby
		{
			get
			{
				return isStandby;
			}
			set
			{
				isStandby = value;
				CmdEngine.StandbyChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		public static bool ShowHTTCIndicator
		{
			get
			{
				return showHTTCIndicator;
			}
			set
			{
				showHTTCIndicator = value;
				CmdEngine.ShowHTTCIndicatorChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		public static bool ShowHTTCLight
		{
			get
			{
				return showHTTCLight;
			}
			set
			{
				showHTTCLight = value;
				CmdEngine.ShowHTTCLightChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		public bool XBoxConnected
		{
			get
			{
				return xBoxConnected;
			}
			set
			{
				OnPropertyChanged(ref xBoxConnected, value, "XBoxConnected");
			}
		}

		public string HTTCXboxButton
		{
			get
			{
				return hTTCXboxButton;
			}
			set
			{
				OnPropertyChanged(ref hTTCXboxButton, value, "HTTCXboxButton");
			}
		}

		public bool HTTCButtonIsPressed
		{
			get
			{
				return hTTCButtonIsPressed;
			}
			set
			{
				OnPropertyChanged(ref hTTCButtonIsPressed, value, "HTTCButtonIsPressed");
			}
		}

		public bool CBBXboxButtonIsPressed
		{
			get
			{
				return cBBXboxButtonIsPressed;
			}
			set
			{
				OnPropertyChanged(ref cBBXboxButtonIsPressed, value, "CBBXboxButtonIsPressed");
			}
		}

		public bool CBBXboxButtonIsHold
		{
			get
			{
				return cBBXboxButtonIsHold;
			}
			set
			{
				OnPropertyChanged(ref cBBXboxButtonIsHold, value, "CBBXboxButtonIsHold");
			}
		}

		public Controller ActiveXboxController
		{
			get
			{
				return activeXboxController;
			}
			set
			{
				OnPropertyChanged(ref activeXboxController, value, "ActiveXboxController");
			}
		}

		public UserIndex Index
		{
			get
			{
				return index;
			}
			set
			{
				OnPropertyChanged(ref index, value, "Index");
			}
		}

		public string Joy1BtnPressed
		{
			get
			{
				return joy1BtnPressed;
			}
			set
			{
				OnPropertyChanged(ref joy1BtnPressed, value, "Joy1BtnPressed");
			}
		}

		public string Joy2BtnPressed
		{
			get
			{
				return joy2BtnPressed;
			}
			set
			{
				OnPropertyChanged(ref joy2BtnPressed, value, "Joy2BtnPressed");
			}
		}

		public bool Joy1Connected
		{
			get
			{
				return joy1Connected;
			}
			set
			{
				OnPropertyChanged(ref joy1Connected, value, "Joy1Connected");
			}
		}

		public bool Joy2Connected
		{
			get
			{
				return joy2Connected;
			}
			set
			{
				OnPropertyChanged(ref joy2Connected, value, "Joy2Connected");
			}
		}

		public string HTTCJoy1Button
		{
			get
			{
				return hTTCJoy1Button;
			}
			set
			{
				OnPropertyChanged(ref hTTCJoy1Button, value, "HTTCJoy1Button");
			}
		}

		public string HTTCJoy2Button
		{
			get
			{
				return hTTCJoy2Button;
			}
			set
			{
				OnPropertyChanged(ref hTTCJoy2Button, value, "HTTCJoy2Button");
			}
		}

		public int Joy1Index
		{
			get
			{
				return joy1Index;
			}
			set
			{
				OnPropertyChanged(ref joy1Index, value, "Joy1Index");
			}
		}

		public int Joy2Index
		{
			get
			{
				return joy2Index;
			}
			set
			{
				OnPropertyChanged(ref joy2Index, value, "Joy2Index");
			}
		}

		public Joystick ActiveJoystick1
		{
			get
			{
				return activeJoystick1;
			}
			set
			{
				OnPropertyChanged(ref activeJoystick1, value, "ActiveJoystick1");
			}
		}

		public Joystick ActiveJoystick2
		{
			get
			{
				return activeJoystick2;
			}
			set
			{
				OnPropertyChanged(ref activeJoystick2, value, "ActiveJoystick2");
			}
		}

		public int CBBReleaseTime
		{
			get
			{
				return cBBReleaseTime;
			}
			set
			{
				OnPropertyChanged(ref cBBReleaseTime, value, "CBBReleaseTime");
			}
		}

		public List<Guid> GUIDList
		{
			get
			{
				return gUIDList;
			}
			set
			{
				OnPropertyChanged(ref gUIDList, value, "GUIDList");
			}
		}

		public bool ListeningForXBox
		{
			get
			{
				return listeningForXBox;
			}
			set
			{
				OnPropertyChanged(ref listeningForXBox, value, "ListeningForXBox");
				// Turning listening on always creates a new controller and timer; a timer from an
				// earlier call is stopped first so that only one ticks.
				if (ListeningForXBox)
				{
					Index = UserIndex.One;
					ActiveXboxController = new Controller(Index);
					XBoxPollTimer?.Stop();
					// Each tick sees only the buttons held at that instant, so with the default
					// 500 ms a press must last across a tick to be seen.
					XBoxPollTimer = new DispatcherTimer
					{
						Interval = TimeSpan.FromMilliseconds(CBBReleaseTime)
					};
					XBoxPollTimer.Tick += XBoxPollTimer_Tick;
					XBoxPollTimer.Start();
				}
				else
				{
					// Turning listening off expects the timer from an earlier true assignment.
					XBoxPollTimer.Stop();
				}
			}
		}

		public bool ListeningForJoy1
		{
			get
			{
				return listeningForJoy1;
			}
			set
			{
				OnPropertyChanged(ref listeningForJoy1, value, "ListeningForJoy1");
				if (ListeningForJoy1)
				{
					// When a poll is already running, its timer is stopped and its device released
					// before a new device is opened for the same slot.
					if (Joy1PollTimer != null && Joy1PollTimer.IsEnabled)
					{
						Joy1PollTimer.Stop();
						ActiveJoystick1.Unacquire();
						ActiveJoystick1.Dispose();
					}
					// Joy1Index was found in GameControllers and is used here as a position in
					// GUIDList.
					ActiveJoystick1 = new Joystick(directInput, GUIDList[Joy1Index]);
					// Lets up to 128 input changes queue between ticks, to be read by
					// GetBufferedData.
					ActiveJoystick1.Properties.BufferSize = 128;
					ActiveJoystick1.Acquire();
					Joy1PollTimer = new DispatcherTimer
					{
						Interval = TimeSpan.FromMilliseconds(CBBReleaseTime)
					};
					Joy1PollTimer.Tick += Joy1PollTimer_Tick;
					Joy1PollTimer.Start();
				}
				else
				{
					// Stops polling and unacquires and disposes the device, which must exist from
					// an earlier true assignment.
					Joy1PollTimer.Stop();
					ActiveJoystick1.Unacquire();
					ActiveJoystick1.Dispose();
				}
			}
		}

		public bool ListeningForJoy2
		{
			get
			{
				return listeningForJoy2;
			}
			set
			{
				OnPropertyChanged(ref listeningForJoy2, value, "ListeningForJoy2");
				if (ListeningForJoy2)
				{
					if (Joy2PollTimer != null && Joy2PollTimer.IsEnabled)
					{
						Joy2PollTimer.Stop();
						ActiveJoystick2.Unacquire();
						ActiveJoystick2.Dispose();
					}
					// Same steps as ListeningForJoy1, for the second joystick slot.
					ActiveJoystick2 = new Joystick(directInput, GUIDList[Joy2Index]);
					ActiveJoystick2.Properties.BufferSize = 128;
					ActiveJoystick2.Acquire();
					Joy2PollTimer = new DispatcherTimer
					{
						Interval = TimeSpan.FromMilliseconds(CBBReleaseTime)
					};
					Joy2PollTimer.Tick += Joy2PollTimer_Tick;
					Joy2PollTimer.Start();
				}
				else
				{
					Joy2PollTimer.Stop();
					ActiveJoystick2.Unacquire();
					ActiveJoystick2.Dispose();
				}
			}
		}

		public bool CBBJoy1Pressed
		{
			get
			{
				return cBB1ButtonIsPressed;
			}
			set
			{
				OnPropertyChanged(ref cBB1ButtonIsPressed, value, "CBBJoy1Pressed");
			}
		}

		public bool CBBJoy2Pressed
		{
			get
			{
				return cBB2ButtonIsPressed;
			}
			set
			{
				OnPropertyChanged(ref cBB2ButtonIsPressed, value, "CBBJoy2Pressed");
			}
		}

		/// <summary>
		/// Creates the hook delegates, the lists and the SmartThreadPool; nothing listens until
		/// CreateCmdEngine runs.
		/// </summary>
		public CmdEngine()
		{
			SetError = DalteviaMain.Errors;
			joystickHelper = new JoystickHelper();
			GUIDList = new List<Guid>();
			downHandler = new InputManager.KeyboardHook.KeyDownEventHandler(Down_Key);
			upHandler = new InputManager.KeyboardHook.KeyUpEventHandler(Up_Key);
			StoredRevCmds = new ObservableCollection<string>();
			StoredKeys = new List<string>();
			STPStartInfo sTPStartInfo = new STPStartInfo();
			// Workers above the minimum of 10 end after 50 ms without work.
			sTPStartInfo.IdleTimeout = 50;
			sTPStartInfo.MinWorkerThreads = 10;
			sTPStartInfo.StartSuspended = false;
			STPStartInfo stpStartInfo = sTPStartInfo;
			dasmartThreadPool = new SmartThreadPool(stpStartInfo);
		}

		/// <summary>
		/// Returns false when the recognizer cannot bind to the default audio input, with no hooks
		/// installed and no grammar loaded; returns true once everything is listening. The order
		/// matters: the timer must exist before any release can start it, and settings must be
		/// loaded before AppLang is used for the culture.
		/// </summary>
		public bool CreateCmdEngine()
		{
			SetTimer();
			// SetTimer enables the timer, so it is switched off again at once; it only starts on a
			// key or button release.
			releaseTimer.Enabled = false;
			RefreshSettings();
			// Seeds the stored keys with LeftAlt, the same state that the "Add Command" phrase
			// restores.
			StoredKeys.Add("LeftAlt");
			// AppLang must be a culture name such as en-US; an unknown name throws
			// CultureNotFoundException here.
			CultureInfo culture = new CultureInfo(AppLang, false);
			DeRecog = new SpeechRecognitionEngine(culture);
			DeRecog.RequestRecognizerUpdate(culture);
			// The E1 and E2 settings are milliseconds; for example, "150" waits 150 ms of silence
			// after speech before a phrase is completed.
			DeRecog.EndSilenceTimeout = TimeSpan.FromMilliseconds(SilenceTimeout);
			DeRecog.EndSilenceTimeoutAmbiguous = TimeSpan.FromMilliseconds(SilenceTimeoutAmbig);
			// Zero turns off the initial-silence and babble checks, so these timeouts never end
			// continuous recognition; only the single best alternate is kept.
			DeRecog.InitialSilenceTimeout = TimeSpan.FromMilliseconds(0.0);
			DeRecog.BabbleTimeout = TimeSpan.FromMilliseconds(0.0);
			DeRecog.MaxAlternates = 1;
			try
			{
				DeRecog.SetInputToDefaultAudioDevice();
			}
			catch (InvalidOperationException)
			{
				SetError.SetVolumeError();
				return false;
			}
			// Applies the saved mic level. SetGrammers then loads the grammar and starts
			// recognition, so the recognizer handlers are attached after recognition has begun.
			SetVolume();
			SetGrammers();
			SetHTTCLabel();
			DeRecog.SpeechRecognized += engine_SpeechRecognized;
			DeRecog.SpeechRecognitionRejected += engine_SpeechRecognitionRejected;
			DeRecog.AudioStateChanged += engine_AudioStateChanged;
			// Global hooks feed Down_Key, Up_Key and MouseHook_MouseEvent; each handler is
			// attached before its hook is installed.
			InputManager.KeyboardHook.KeyDown += downHandler;
			InputManager.KeyboardHook.KeyUp += upHandler;
			InputManager.KeyboardHook.InstallHook();
			InputManager.MouseHook.MouseEvent += MouseHook_MouseEvent;
			InputManager.MouseHook.InstallHook();
			IsListening = true;
			return true;
		}

		/// <summary>
		/// Sets the gate mode from saved settings. In Hot Mic mode the gate starts open and a gate
		/// key closes it while held. In PTT mode the gate starts closed and a gate key opens it
		/// while held. With the feature off the gate is open and keys have no effect. Any other
		/// mode string leaves the current flags unchanged.
		/// </summary>
		public void SetHTTCLabel()
		{
			if (App.go_Settings.HTTCStatus)
			{
				string hTTCMode = App.go_Settings.HTTCMode;
				if (!(hTTCMode == "Hot Mic"))
				{
					if (hTTCMode == "PTT")
					{
						ShowHTTCLight = false;
						ShowPFCLight = true;
						ShowHTTCIndicator = true;
						PFCModeON = true;
						CmdGateOpen = false;
						HTTCModeON = false;
					}
				}
				else
				{
					ShowHTTCLight = true;
					ShowPFCLight = false;
					ShowHTTCIndicator = true;
					HTTCModeON = true;
					PFCModeON = false;
					CmdGateOpen = true;
				}
			}
			else
			{
				ShowHTTCLight = false;
				ShowPFCLight = false;
				ShowHTTCIndicator = false;
				PFCModeON = false;
				HTTCModeON = false;
				CmdGateOpen = true;
			}
		}

		/// <summary>
		/// Copies settings into the properties; CreateCmdEngine calls it before anything reads
		/// them. Numeric strings go through Convert.ToInt32, which throws FormatException for text
		/// that is not a whole number.
		/// </summary>
		public void RefreshSettings()
		{
			// An empty EL3 falls back to a 500 ms poll interval, while "250" gives 250.
			if (App.go_ControllerSettings.EL3 != string.Empty)
			{
				CBBReleaseTime = Convert.ToInt32(App.go_ControllerSettings.EL3);
			}
			else
			{
				CBBReleaseTime = 500;
			}
			SilenceTimeout = Convert.ToInt32(App.go_Settings.E1);
			SilenceTimeoutAmbig = Convert.ToInt32(App.go_Settings.E2);
			HTTCStatus = App.go_Settings.HTTCStatus;
			HTTCMode = App.go_Settings.HTTCMode;
			HTTCKey1 = App.go_Settings.HTTCKey1;
			HTTCKey2 = App.go_Settings.HTTCKey2;
			HTTCKey3 = App.go_Settings.HTTCKey3;
			PFCKey = App.go_Settings.PFCKey;
			HTTCXboxButton = App.go_Settings.LastXboxButton;
			HTTCJoy1Button = App.go_ControllerSettings.EL1;
			HTTCJoy2Button = App.go_ControllerSettings.EL2;
			RdyCmd = App.go_Settings.RdyCmd;
			StbyCmd = App.go_Settings.StbyCmd;
			RdyCmdMp3 = App.go_Settings.RdyCmdMp3;
			StbyCmdMp3 = App.go_Settings.StbyCmdMp3;
			CancelCmd = App.go_Settings.E4;
			CancelCmdMp3 = App.go_Settings.E5;
			QuietCmd = App.go_Settings.E6;
			AppLang = App.go_Settings.AppLang;
			ODDActive = App.go_Settings.ODDActive;
			LastAudioInput = App.go_Settings.LastAudioInput;
			LastSpeechProfile = App.go_Settings.LastSpeechProfile;
			MicVolume = App.go_Settings.MicVolume;
			HTTCReleaseTime = App.go_Settings.HTTCReleaseTime;
			ConfLevel = App.go_Settings.ConfLevel;
		}

		/// <summary>
		/// Rebuilds the grammar and controller tables from the current lists and starts continuous
		/// recognition. Pending releases and press flags are cleared first, so a button held across
		/// a reload does not fire its release commands. DeRecog must already exist. To reload, call
		/// FlushGrammers first so that recognition is stopped and the old grammars are unloaded.
		/// </summary>
		public void SetGrammers()
		{
			XBoxReleaseList = new List<string>();
			JoyReleaseList = new List<ECmdLoader>();
			CBBXboxButtonIsPressed = false;
			CBBXboxButtonIsHold = false;
			HTTCButtonIsPressed = false;
			CBBJoy1Pressed = false;
			CBBJoy2Pressed = false;
			// Controllers are scanned only when gate buttons or CBB commands could use them;
			// otherwise the connected flags from an earlier scan stay as they were.
			if (HTTCStatus || App.CBBActive)
			{
				GetControllers();
			}
			SkipKeys = false;
			CultureInfo cultureInfo = new CultureInfo(AppLang, false);
			GrammarBuilder grammarBuilder = new GrammarBuilder();
			grammarBuilder.Culture = cultureInfo;
			// Built-in phrases come first and local command names after, all in one Choices.
			// Phrases such as "Activate" or "Change Voice" have no branch in
			// engine_SpeechRecognized and go to RunDaCmd, which runs them only if a local command
			// has that name.
			List<string> list = new List<string>();
			list.Add(RdyCmd);
			list.Add(StbyCmd);
			list.Add("Remove Command");
			list.Add("Add Command");
			list.Add(QuietCmd);
			list.Add(CancelCmd);
			// The repeat-bucket phrase can only be recognized when ODDActive is set.
			if (App.go_Settings.ODDActive)
			{
				list.Add("Clear Repeat Bucket");
			}
			list.Add("Activate");
			list.Add("Disable");
			list.Add("Change Voice");
			list.Add("Change Microphone");
			list.Add("Disable Push to Talk");
			list.Add("Enable Push to Talk");
			list.Add("Disable Hot Mic");
			list.Add("Enable Hot Mic");
			list.Add("Show Command");
			list.Add("Hide Command");
			list.Add("Activate Hot Mic");
			list.Add("Disable Hot Mic");
			daLocalCmdList = new List<ECmdLoader>();
			// Copied into a new list, so adding to or removing from App.go_Local.commandList does
			// not change what the running grammar maps to until the next SetGrammers.
			foreach (ECmdLoader item in App.go_Local.commandList)
			{
				daLocalCmdList.Add(item);
			}
			foreach (ECmdLoader daLocalCmd in daLocalCmdList)
			{
				list.Add(daLocalCmd.EName);
			}
			// Choices throws on an empty phrase: a quiet or cancel phrase left unset, or an
			// unnamed command, is left out.
			grammarBuilder.Append(new Choices(list.Where(phrase => !string.IsNullOrWhiteSpace(phrase)).ToArray()));
			// Starts polling for each controller flagged by GetControllers.
			if (XBoxConnected)
			{
				ListeningForXBox = true;
			}
			if (Joy1Connected)
			{
				ListeningForJoy1 = true;
			}
			if (Joy2Connected)
			{
				ListeningForJoy2 = true;
			}
			// Builds the CBB lookup tables: each non-empty Xbox button goes in once, and joystick
			// buttons from both Joy1Button and Joy2Button go into one list.
			if (App.CBBActive)
			{
				daLocalCBBCmdList = new List<ECmdLoader>();
				daXBoxCBBButtons = new List<string>();
				daJoyCBBButtons = new List<string>();
				// Iterates over a ToList snapshot of the shared CBB command list.
				foreach (ECmdLoader item2 in App.go_Local.CBBCmdList.ToList())
				{
					daLocalCBBCmdList.Add(item2);
				}
				foreach (ECmdLoader daLocalCBBCmd in daLocalCBBCmdList)
				{
					if (daLocalCBBCmd.XBoxButton != string.Empty && !daXBoxCBBButtons.Contains(daLocalCBBCmd.XBoxButton))
					{
						daXBoxCBBButtons.Add(daLocalCBBCmd.XBoxButton);
					}
					if (daLocalCBBCmd.Joy1Button != string.Empty && !daJoyCBBButtons.Contains(daLocalCBBCmd.Joy1Button))
					{
						daJoyCBBButtons.Add(daLocalCBBCmd.Joy1Button);
					}
					if (daLocalCBBCmd.Joy2Button != string.Empty)
					{
						daJoyCBBButtons.Add(daLocalCBBCmd.Joy2Button);
					}
				}
			}
			DeRecog.RequestRecognizerUpdate(cultureInfo);
			DeRecog.LoadGrammarAsync(new Grammar(grammarBuilder));
			// RecognizeMode.Multiple keeps recognizing after each phrase until RecognizeAsyncStop
			// in FlushGrammers.
			DeRecog.RecognizeAsync(RecognizeMode.Multiple);
		}

		/// <summary>
		/// Stops continuous recognition and unloads every grammar; SetGrammers starts both again.
		/// </summary>
		public void FlushGrammers()
		{
			DeRecog.RecognizeAsyncStop();
			DeRecog.UnloadAllGrammars();
		}

		/// <summary>
		/// Sets the default capture device's level from the saved MicVolume percentage, so 75
		/// becomes 0.75, and reports the read-back level through VolumeChanged. Without a default
		/// capture endpoint it only reports the error and leaves defaultDevice unchanged.
		/// </summary>
		public void SetVolume()
		{
			MMDeviceEnumerator mMDeviceEnumerator = new MMDeviceEnumerator();
			if (mMDeviceEnumerator.HasDefaultAudioEndpoint(DataFlow.Capture, Role.Console))
			{
				defaultDevice = mMDeviceEnumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Console);
				float num = (float)App.go_Settings.MicVolume / 100f;
				defaultDevice.AudioEndpointVolume.MasterVolumeLevelScalar = num;
				UpdateVolume();
			}
			else
			{
				SetError.SetVolumeError();
			}
		}

		/// <summary>
		/// Leaves standby without a spoken phrase: it shows the active picture and border and plays
		/// RdyCmdMp3. Unlike the spoken ready phrase, it leaves Active as it is and uses RdyCmdMp3
		/// directly as a path instead of combining it with App.Mp3Folder.
		/// </summary>
		public void AltStby()
		{
			Standby = false;
			ShowActivePic = true;
			ShowStbyPic = false;
			EBorder = new SolidColorBrush(System.Windows.Media.Color.FromRgb(85, 142, 213));
			if (File.Exists(RdyCmdMp3))
			{
				try
				{
					AudioPlaybackEngine.Instance.PlaySound(RdyCmdMp3);
				}
				catch (Exception)
				{
					SetError.Mp3PlaybackError();
				}
			}
			else
			{
				SetError.CantFindMp3Error(RdyCmdMp3);
			}
			App.appdebug = true;
		}

		/// <summary>
		/// Needs defaultDevice from SetVolume; it reads the level back from the device rather than
		/// using MicVolume.
		/// </summary>
		public void UpdateVolume()
		{
			if (this.VolumeChanged != null)
			{
				this.VolumeChanged(null, new VolumeEventArgs(defaultDevice.AudioEndpointVolume.MasterVolumeLevelScalar));
			}
		}

		/// <summary>
		/// Tears down in the reverse of CreateCmdEngine: recognition, then the hooks, then
		/// controller polling. Polling is stopped only for controllers still flagged as connected,
		/// because a poll method that lost its device has already stopped itself.
		/// </summary>
		public void DisposeCmdEngine()
		{
			if (DeRecog != null)
			{
				FlushGrammers();
				DeRecog.Dispose();
			}
			InputManager.KeyboardHook.UninstallHook();
			InputManager.KeyboardHook.KeyDown -= downHandler;
			InputManager.KeyboardHook.KeyUp -= upHandler;
			InputManager.MouseHook.UninstallHook();
			InputManager.MouseHook.MouseEvent -= MouseHook_MouseEvent;
			if (XBoxConnected)
			{
				ListeningForXBox = false;
			}
			if (Joy1Connected)
			{
				ListeningForJoy1 = false;
			}
			if (Joy2Connected)
			{
				ListeningForJoy2 = false;
			}
			IsListening = false;
		}

		/// <summary>
		/// Re-reads device GUIDs and controllers and sets the connected flags; this method only
		/// ever sets them true. An Xbox pad is recognized by "Xb" anywhere in its instance name,
		/// ignoring case. Joysticks are assigned by JoystickId 1 and 2, and each one's list
		/// position is saved for opening.
		/// </summary>
		public void GetControllers()
		{
			GUIDList = joystickHelper.GetGUIDs();
			GameControllers = new ObservableCollection<Joystick>(joystickHelper.GetGameControllers(GUIDList));
			if (GameControllers.Count == 0)
			{
				return;
			}
			foreach (Joystick gameController in GameControllers)
			{
				if (gameController.Information.InstanceName.IndexOf("Xb", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					XBoxConnected = true;
				}
				if (gameController.Properties.JoystickId == 1)
				{
					Joy1Connected = true;
					Joy1Index = GameControllers.IndexOf(gameController);
				}
				if (gameController.Properties.JoystickId == 2)
				{
					Joy2Connected = true;
					Joy2Index = GameControllers.IndexOf(gameController);
				}
			}
		}

		/// <summary>
		/// Each tick handler runs on the dispatcher thread that created its timer and does one poll
		/// per tick.
		/// </summary>
		private void XBoxPollTimer_Tick(object sender, EventArgs e)
		{
			DoXbox();
		}

		private void Joy1PollTimer_Tick(object sender, EventArgs e)
		{
			DoJoystick1();
		}

		private void Joy2PollTimer_Tick(object sender, EventArgs e)
		{
			DoJoystick2();
		}

		/// <summary>
		/// Rescans and restarts polling for every connected controller, and hides the refresh
		/// prompt once any controller is found. A controller that is already being polled restarts
		/// with a new device or controller object.
		/// </summary>
		public void ExternalRefresh()
		{
			GetControllers();
			if (XBoxConnected)
			{
				ListeningForXBox = true;
				ShowControllerRefresh = false;
			}
			if (Joy1Connected)
			{
				ListeningForJoy1 = true;
				ShowControllerRefresh = false;
			}
			if (Joy2Connected)
			{
				ListeningForJoy2 = true;
				ShowControllerRefresh = false;
			}
		}

		/// <summary>
		/// One poll of the Xbox controller: CBB commands are handled first by button state, then
		/// the gate button. A lost connection stops polling, shows the refresh prompt and plays
		/// Die.mp3 from App.SoundFolder.
		/// </summary>
		private void DoXbox()
		{
			if (!ActiveXboxController.IsConnected)
			{
				ShowControllerRefresh = true;
				XBoxConnected = false;
				ListeningForXBox = false;
				var sound = Path.Combine(App.SoundFolder, "Die.mp3");
				if (File.Exists(sound))
				{
					try
					{
						AudioPlaybackEngine.Instance.PlaySound(sound);
						return;
					}
					catch (Exception)
					{
						SetError.Mp3PlaybackError();
						return;
					}
				}
				else
				{
					SetError.CantFindMp3Error(sound);
				}
				return;
			}
			// Buttons is a flags value, so ToString gives "None" when nothing is held, one name
			// for one button and a comma list for several. Holding A and B gives "A, B", so a
			// command bound to "A" does not fire while B is also held.
			State state = ActiveXboxController.GetState();
			if (App.CBBActive)
			{
				// When all buttons are released, the press and hold latches reset, and every
				// command queued by a Hold press runs once, along with its sim commands, and then
				// leaves the list.
				if (state.Gamepad.Buttons.ToString() == "None")
				{
					CBBXboxButtonIsPressed = false;
					CBBXboxButtonIsHold = false;
					// Iterating over a ToList copy lets entries be removed from XBoxReleaseList
					// inside the loop.
					foreach (var XBoxRelease in XBoxReleaseList.ToList())
					{
						dasmartThreadPool.QueueWorkItem(RunCBBXBoxCmdWithRandomAction, XBoxRelease);
						LastCmd = XBoxRelease;
						foreach (var localCBBCmd in daLocalCBBCmdList)
						{
							if (localCBBCmd.EName != XBoxRelease)
							{
								continue;
							}
							if (localCBBCmd.HasSimCmds)
							{
								foreach (ECmdLoader item in App.go_Local.simCmdList)
								{
									// releaseCancel, set by the cancel phrase, skips the remaining
									// sim commands of this command and is then cleared, so it
									// affects only one batch.
									if (!App.releaseCancel && item.Partof == localCBBCmd.EName)
									{
										dasmartThreadPool.QueueWorkItem(RunSimCmdWithRandomAction, item.EName);
									}
								}
								App.releaseCancel = false;
							}
						}
						XBoxReleaseList.Remove(XBoxRelease);
					}
				}
				else if (state.Gamepad.Buttons.ToString() != "None")
				{
					string daButtonType = string.Empty;
					string daCBBButton = string.Empty;
					string daRun = string.Empty;
					// Finds the command for the held combination; when several commands share it,
					// the last one in daLocalCBBCmdList whose BtnType is not None wins.
					foreach (string daXBoxCBBButton in daXBoxCBBButtons)
					{
						if (!(state.Gamepad.Buttons.ToString() == daXBoxCBBButton))
						{
							continue;
						}
						foreach (var localCBBCmd2 in daLocalCBBCmdList)
						{
							if (!(localCBBCmd2.XBoxButton == daXBoxCBBButton) || !(localCBBCmd2.BtnType != "None"))
							{
								continue;
							}
							daButtonType = localCBBCmd2.BtnType;
							daRun = localCBBCmd2.EName;
							daCBBButton = localCBBCmd2.XBoxButton;
						}
					}
					// Press fires once per hold, because the latch stays set until a poll sees no
					// buttons held.
					if (daButtonType == "Press")
					{
						if (!CBBXboxButtonIsPressed)
						{
							CBBXboxButtonIsPressed = true;
							dasmartThreadPool.QueueWorkItem(RunCBBXBoxCmdWithRandomAction, daRun);
							// LastCmd ends as the last command bound to this button, which may be
							// a None entry rather than daRun.
							foreach (var localCBBCmd3 in daLocalCBBCmdList)
							{
								if (localCBBCmd3.XBoxButton == daCBBButton)
								{
									LastCmd = localCBBCmd3.EName;
								}
							}
							foreach (var localCBBCmd4 in daLocalCBBCmdList)
							{
								if (localCBBCmd4.EName != daRun || !localCBBCmd4.HasSimCmds)
								{
									continue;
								}
								foreach (ECmdLoader item2 in App.go_Local.simCmdList)
								{
									if (!App.releaseCancel && item2.Partof == localCBBCmd4.EName)
									{
										dasmartThreadPool.QueueWorkItem(RunSimCmdWithRandomAction, item2.EName);
									}
								}
								App.releaseCancel = false;
							}
						}
					}
					// Hold runs the command at once, queues every None entry on the same button
					// for the release branch, and latches so later polls while held do nothing.
					// For example, with Hold command H and None commands R1 and R2 on button X,
					// pressing X runs H and leaves [R1, R2] pending; releasing X runs R1 and R2.
					if (daButtonType == "Hold" && !CBBXboxButtonIsHold)
					{
						foreach (var localCBBCmd5 in daLocalCBBCmdList)
						{
							if (localCBBCmd5.XBoxButton == daCBBButton && localCBBCmd5.BtnType == "None")
							{
								XBoxReleaseList.Add(localCBBCmd5.EName);
							}
						}
						CBBXboxButtonIsHold = true;
						dasmartThreadPool.QueueWorkItem(RunCBBXBoxCmdWithRandomAction, daRun);
						foreach (var localCBBCmd6 in daLocalCBBCmdList)
						{
							if (localCBBCmd6.EName == daRun)
							{
								LastCmd = localCBBCmd6.EName;
							}
						}
						foreach (var localCBBCmd7 in daLocalCBBCmdList)
						{
							if (localCBBCmd7.EName != daRun || !localCBBCmd7.HasSimCmds)
							{
								continue;
							}
							foreach (ECmdLoader item3 in App.go_Local.simCmdList)
							{
								if (!App.releaseCancel && item3.Partof == localCBBCmd7.EName)
								{
									dasmartThreadPool.QueueWorkItem(RunSimCmdWithRandomAction, item3.EName);
								}
							}
							App.releaseCancel = false;
						}
					}
				}
			}
			// The gate button is read on every poll, whether CBB is active or not. Holding it
			// closes the gate in Hot Mic mode or opens it in PTT mode; the first poll after
			// release starts releaseTimer, which later reverses that.
			if (HTTCStatus)
			{
				if (state.Gamepad.Buttons.ToString() == HTTCXboxButton)
				{
					HTTCButtonIsPressed = true;
					if (HTTCModeON)
					{
						CmdGateOpen = false;
						HTTCPressed = true;
					}
					if (PFCModeON)
					{
						CmdGateOpen = true;
						HTTCPressed = true;
					}
				}
				else if (HTTCButtonIsPressed)
				{
					if (HTTCModeON)
					{
						HTTCPressed = false;
						releaseTimer.Start();
					}
					if (PFCModeON)
					{
						HTTCPressed = false;
						releaseTimer.Start();
					}
					HTTCButtonIsPressed = false;
				}
			}
		}

		/// <summary>
		/// Handles every input change buffered for joystick 1 since the last tick. DirectInput
		/// reports a button as 128 when pressed and 0 when released, and Offset names it, for
		/// example Buttons0. There is no latch as on the Xbox path: each buffered press event fires
		/// once.
		/// </summary>
		private void DoJoystick1()
		{
			try
			{
				JoystickUpdate[] bufferedData = ActiveJoystick1.GetBufferedData();
				foreach (JoystickUpdate state in bufferedData)
				{
					if (App.CBBActive)
					{
						// A release event runs every pending Hold follow-up bound to this
						// Joy1Button and then drops it from the shared list.
						foreach (var item in JoyReleaseList.ToList())
						{
							if (state.Offset.ToString() == item.Joy1Button && state.Value == 0)
							{
								dasmartThreadPool.QueueWorkItem(RunCBBJoy1CmdWithRandomAction, item.EName);
								LastCmd = item.EName;
								foreach (var localCBBCmd in daLocalCBBCmdList)
								{
									if (localCBBCmd.EName != item.EName || !localCBBCmd.HasSimCmds)
									{
										continue;
									}
									foreach (ECmdLoader item2 in App.go_Local.simCmdList)
									{
										if (!App.releaseCancel && item2.Partof == localCBBCmd.EName)
										{
											dasmartThreadPool.QueueWorkItem(RunSimCmdWithRandomAction, item2.EName);
										}
									}
									App.releaseCancel = false;
								}
								JoyReleaseList.Remove(item);
							}
						}
						if (state.Value == 128)
						{
							string daButtonType = string.Empty;
							string daCBBButton = string.Empty;
							string daRun = string.Empty;
							// daJoyCBBButtons holds buttons from both joysticks, but only entries
							// whose Joy1Button matches are taken here; the last such entry whose
							// BtnType is not None wins.
							foreach (var daJoyCBBButton in daJoyCBBButtons)
							{
								if (!(state.Offset.ToString() == daJoyCBBButton))
								{
									continue;
								}
								foreach (var localCBBCmd2 in daLocalCBBCmdList)
								{
									if (!(localCBBCmd2.Joy1Button == daJoyCBBButton))
									{
										continue;
									}
									if (localCBBCmd2.BtnType != "None")
									{
										daButtonType = localCBBCmd2.BtnType;
										daRun = localCBBCmd2.EName;
										daCBBButton = localCBBCmd2.Joy1Button;
									}
								}
							}
							if (daButtonType == "Press")
							{
								dasmartThreadPool.QueueWorkItem(RunCBBJoy1CmdWithRandomAction, daRun);
								foreach (var localCBBCmd3 in daLocalCBBCmdList)
								{
									if (localCBBCmd3.Joy1Button == daCBBButton)
									{
										LastCmd = localCBBCmd3.EName;
									}
								}
								foreach (var localCBBCmd4 in daLocalCBBCmdList)
								{
									if (localCBBCmd4.EName != daRun || !localCBBCmd4.HasSimCmds)
									{
										continue;
									}
									foreach (ECmdLoader item3 in App.go_Local.simCmdList)
									{
										if (!App.releaseCancel && item3.Partof == localCBBCmd4.EName)
										{
											dasmartThreadPool.QueueWorkItem(RunSimCmdWithRandomAction, item3.EName);
										}
									}
									App.releaseCancel = false;
								}
							}
							// Hold runs the command now and queues each None entry on the same
							// button for the matching release event.
							if (daButtonType == "Hold")
							{
								foreach (var localCBBCmd5 in daLocalCBBCmdList)
								{
									if (localCBBCmd5.Joy1Button == daCBBButton && localCBBCmd5.BtnType == "None")
									{
										JoyReleaseList.Add(localCBBCmd5);
									}
								}
								dasmartThreadPool.QueueWorkItem(RunCBBJoy1CmdWithRandomAction, daRun);
								foreach (var localCBBCmd6 in daLocalCBBCmdList)
								{
									if (localCBBCmd6.EName == daRun)
									{
										LastCmd = localCBBCmd6.EName;
									}
								}
								foreach (var localCBBCmd7 in daLocalCBBCmdList)
								{
									if (localCBBCmd7.EName != daRun || !localCBBCmd7.HasSimCmds)
									{
										continue;
									}
									foreach (ECmdLoader item4 in App.go_Local.simCmdList)
									{
										if (!App.releaseCancel && item4.Partof == localCBBCmd7.EName)
										{
											dasmartThreadPool.QueueWorkItem(RunSimCmdWithRandomAction, item4.EName);
										}
									}
									App.releaseCancel = false;
								}
							}
						}
					}
					// Gate button: a buffered press opens or closes the gate according to the
					// mode, and the matching release starts releaseTimer.
					if (HTTCStatus)
					{
						if (state.Offset.ToString() == HTTCJoy1Button && state.Value == 128)
						{
							if (HTTCModeON)
							{
								CmdGateOpen = false;
								HTTCPressed = true;
							}
							if (PFCModeON)
							{
								CmdGateOpen = true;
								HTTCPressed = true;
							}
						}
						else if (state.Offset.ToString() == HTTCJoy1Button && state.Value == 0)
						{
							if (HTTCModeON)
							{
								HTTCPressed = false;
								releaseTimer.Start();
							}
							if (PFCModeON)
							{
								HTTCPressed = false;
								releaseTimer.Start();
							}
						}
					}
				}
			}
			catch (SharpDXException ex)
			{
				// Only InputLost stops polling; any other DirectInput error is caught, the
				// remaining buffered data is skipped, and polling goes on at the next tick.
				if (ex.ResultCode == SharpDX.DirectInput.ResultCode.InputLost)
				{
					ShowControllerRefresh = true;
					Joy1Connected = false;
					// Setting this to false stops the timer and unacquires and disposes the
					// device.
					ListeningForJoy1 = false;
					var sound = Path.Combine(App.SoundFolder, "Die.mp3");
					if (File.Exists(sound))
					{
						try
						{
							AudioPlaybackEngine.Instance.PlaySound(sound);
							return;
						}
						catch (Exception)
						{
							SetError.Mp3PlaybackError();
							return;
						}
					}
					else
					{
						SetError.CantFindMp3Error(sound);
					}
					return;
				}
			}
		}

		/// <summary>
		/// Same flow as DoJoystick1 for joystick 2, matching Joy2Button and HTTCJoy2Button and
		/// sharing JoyReleaseList with it.
		/// </summary>
		private void DoJoystick2()
		{
			try
			{
				JoystickUpdate[] bufferedData = ActiveJoystick2.GetBufferedData();
				foreach (JoystickUpdate state in bufferedData)
				{
					if (App.CBBActive)
					{
						foreach (var item in JoyReleaseList.ToList())
						{
							if (state.Offset.ToString() == item.Joy2Button && state.Value == 0)
							{
								dasmartThreadPool.QueueWorkItem(RunCBBJoy2CmdWithRandomAction, item.EName);
								LastCmd = item.EName;
								foreach (var localCBBCmd in daLocalCBBCmdList)
								{
									if (localCBBCmd.EName != item.EName || !localCBBCmd.HasSimCmds)
									{
										continue;
									}
									foreach (ECmdLoader item2 in App.go_Local.simCmdList)
									{
										if (!App.releaseCancel && item2.Partof == localCBBCmd.EName)
										{
											dasmartThreadPool.QueueWorkItem(RunSimCmdWithRandomAction, item2.EName);
										}
									}
									App.releaseCancel = false;
								}
								JoyReleaseList.Remove(item);
							}
						}
						if (state.Value == 128)
						{
							string daButtonType = string.Empty;
							string daCBBButton = string.Empty;
							string daRun = string.Empty;
							foreach (var daJoyCBBButton in daJoyCBBButtons)
							{
								if (!(state.Offset.ToString() == daJoyCBBButton))
								{
									continue;
								}
								foreach (var localCBBCmd2 in daLocalCBBCmdList)
								{
									if (localCBBCmd2.Joy2Button == daJoyCBBButton && localCBBCmd2.BtnType != "None")
									{
										daButtonType = localCBBCmd2.BtnType;
										daRun = localCBBCmd2.EName;
										daCBBButton = localCBBCmd2.Joy2Button;
									}
								}
							}
							if (daButtonType == "Press")
							{
								dasmartThreadPool.QueueWorkItem(RunCBBJoy2CmdWithRandomAction, daRun);
								foreach (var localCBBCmd3 in daLocalCBBCmdList)
								{
									if (localCBBCmd3.Joy2Button == daCBBButton)
									{
										LastCmd = localCBBCmd3.EName;
									}
								}
								foreach (var localCBBCmd4 in daLocalCBBCmdList)
								{
									if (localCBBCmd4.EName != daRun || !localCBBCmd4.HasSimCmds)
									{
										continue;
									}
									foreach (ECmdLoader item3 in App.go_Local.simCmdList)
									{
										if (!App.releaseCancel && item3.Partof == localCBBCmd4.EName)
										{
											dasmartThreadPool.QueueWorkItem(RunSimCmdWithRandomAction, item3.EName);
										}
									}
									App.releaseCancel = false;
								}
							}
							if (daButtonType == "Hold")
							{
								foreach (var localCBBCmd5 in daLocalCBBCmdList)
								{
									if (localCBBCmd5.Joy2Button == daCBBButton && localCBBCmd5.BtnType == "None")
									{
										JoyReleaseList.Add(localCBBCmd5);
									}
								}
								dasmartThreadPool.QueueWorkItem(RunCBBJoy2CmdWithRandomAction, daRun);
								foreach (var localCBBCmd6 in daLocalCBBCmdList)
								{
									if (localCBBCmd6.EName == daRun)
									{
										LastCmd = localCBBCmd6.EName;
									}
								}
								foreach (var localCBBCmd7 in daLocalCBBCmdList)
								{
									if (localCBBCmd7.EName != daRun || !localCBBCmd7.HasSimCmds)
									{
										continue;
									}
									foreach (ECmdLoader item4 in App.go_Local.simCmdList)
									{
										if (!App.releaseCancel && item4.Partof == localCBBCmd7.EName)
										{
											dasmartThreadPool.QueueWorkItem(RunSimCmdWithRandomAction, item4.EName);
										}
									}
									App.releaseCancel = false;
								}
							}
						}
					}
					if (HTTCStatus)
					{
						if (state.Offset.ToString() == HTTCJoy2Button && state.Value == 128)
						{
							if (HTTCModeON)
							{
								CmdGateOpen = false;
								HTTCPressed = true;
							}
							if (PFCModeON)
							{
								CmdGateOpen = true;
								HTTCPressed = true;
							}
						}
						else if (state.Offset.ToString() == HTTCJoy2Button && state.Value == 0)
						{
							if (HTTCModeON)
							{
								HTTCPressed = false;
								releaseTimer.Start();
							}
							if (PFCModeON)
							{
								HTTCPressed = false;
								releaseTimer.Start();
							}
						}
					}
				}
			}
			catch (SharpDXException ex)
			{
				if (ex.ResultCode == SharpDX.DirectInput.ResultCode.InputLost)
				{
					ShowControllerRefresh = true;
					Joy2Connected = false;
					ListeningForJoy2 = false;
					var sound = Path.Combine(App.SoundFolder, "Die.mp3");
					if (File.Exists(sound))
					{
						try
						{
							AudioPlaybackEngine.Instance.PlaySound(sound);
							return;
						}
						catch (Exception)
						{
							SetError.Mp3PlaybackError();
							return;
						}
					}
					else
					{
						SetError.CantFindMp3Error(sound);
					}
					return;
				}
			}
		}

		/// <summary>
		/// When audio input stops, the saved mic level is reapplied with Standby briefly true.
		/// Standby ends false whatever it was before, and StandbyChanged fires twice.
		/// </summary>
		private void engine_AudioStateChanged(object sender, AudioStateChangedEventArgs e)
		{
			switch (e.AudioState)
			{
			case AudioState.Stopped:
				Standby = true;
				SetVolume();
				Standby = false;
				break;
			}
		}

		/// <summary>
		/// Nothing is acted on while the gate is closed or confidence is below ConfLevel percent;
		/// ConfLevel 70 drops a result of 0.65. Out of standby, the standby, ready, cancel, quiet,
		/// repeat-bucket, add and remove phrases are handled here and any other phrase is queued to
		/// RunDaCmd. In standby only two phrases do anything: ready, which leaves standby, and
		/// standby, which replays its sound.
		/// </summary>
		private void engine_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
		{
			if (!Standby)
			{
				if (!CmdGateOpen)
				{
					return;
				}
				string text = e.Result.Text;
				if (!(e.Result.Confidence < (float)ConfLevel / 100f))
				{
					// Entering standby switches the flags and picture, sets the standby border and
					// plays StbyCmdMp3 from App.Mp3Folder.
					if (text.Equals(StbyCmd))
					{
						Standby = true;
						Active = true;
						ShowActivePic = false;
						ShowStbyPic = true;
						EBorder = new SolidColorBrush(System.Windows.Media.Color.FromRgb(76, 77, 78));
						string text2 = Path.Combine(App.Mp3Folder, StbyCmdMp3);
						if (File.Exists(text2))
						{
							try
							{
								AudioPlaybackEngine.Instance.PlaySound(text2);
							}
							catch (Exception)
							{
								SetError.Mp3PlaybackError();
							}
						}
						else
						{
							SetError.CantFindMp3Error(text2);
						}
						App.appdebug = false;
					}
					else if (text.Equals(RdyCmd))
					{
						// Outside standby, the ready phrase only plays its sound.
						string text3 = Path.Combine(App.Mp3Folder, RdyCmdMp3);
						if (File.Exists(text3))
						{
							try
							{
								AudioPlaybackEngine.Instance.PlaySound(text3);
							}
							catch (Exception)
							{
								SetError.Mp3PlaybackError();
							}
						}
						else
						{
							SetError.CantFindMp3Error(text3);
						}
					}
					else if (text.Equals(CancelCmd))
					{
						// Sets both cancel flags; releaseCancel makes the next sim-command loop in
						// this class skip its commands and then clear the flag.
						App.daCancel = true;
						App.releaseCancel = true;
						LastCmd = CancelCmd;
						// CancelCmdMp3 is used as a path by itself, not joined to App.Mp3Folder.
						string text4 = CancelCmdMp3;
						if (File.Exists(text4))
						{
							try
							{
								AudioPlaybackEngine.Instance.PlaySound(text4);
							}
							catch (Exception)
							{
								SetError.Mp3PlaybackError();
							}
						}
						else
						{
							SetError.CantFindMp3Error(text4);
						}
					}
					else if (text.Equals(QuietCmd))
					{
						// Stops whatever AudioPlaybackEngine is playing.
						AudioPlaybackEngine.Instance.StopPlaySound();
						LastCmd = QuietCmd;
					}
					else if (text.Equals("Clear Repeat Bucket"))
					{
						if (App.go_Settings.ODDActive)
						{
							// App.UnitTypeTest runs only when ODDActive is set; LastCmd is set in
							// both cases.
							App.UnitTypeTest();
						}
						LastCmd = "Dispose Stored Commands";
					}
					else if (text.Equals("Add Command"))
					{
						LastCmd = "Add Command";
						// Resets the stored keys to the starting LeftAlt entry.
						StoredKeys.Clear();
						StoredKeys.Add("LeftAlt");
						string text5 = Path.Combine(FolderHelper.GetCommandDestFolder(), "AddCommands.mp3");
						if (File.Exists(text5))
						{
							try
							{
								AudioPlaybackEngine.Instance.PlaySound(text5);
							}
							catch (Exception)
							{
								SetError.Mp3PlaybackError();
							}
						}
						else
						{
							SetError.CantFindMp3Error(text5);
						}
					}
					else if (text.Equals("Remove Command"))
					{
						LastCmd = "Remove Command";
						// Clears StoredRevCmds, so each reversible command runs again on its next
						// use instead of playing its RevMp3.
						CleardaList();
						string text6 = Path.Combine(FolderHelper.GetCommandDestFolder(), "AddCommands.mp3");
						if (File.Exists(text6))
						{
							try
							{
								AudioPlaybackEngine.Instance.PlaySound(text6);
							}
							catch (Exception)
							{
								SetError.Mp3PlaybackError();
							}
						}
						else
						{
							SetError.CantFindMp3Error(text6);
						}
					}
					else
					{
						LastSpokenCmd = text;
						LastCmd = text;
						// Queued rather than run here, so the recognizer event returns at once;
						// RunDaCmd in turn queues the actions.
						dasmartThreadPool.QueueWorkItem(RunDaCmd, text);
					}
				}
			}
			else if (Standby)
			{
				if (!CmdGateOpen)
				{
					return;
				}
				string text7 = e.Result.Text;
				// The standby branch reads ConfLevel from settings directly, not from the cached
				// property.
				if (!(e.Result.Confidence < (float)App.go_Settings.ConfLevel / 100f))
				{
					if (text7.Equals(RdyCmd))
					{
						Standby = false;
						Active = false;
						ShowActivePic = true;
						ShowStbyPic = false;
						EBorder = new SolidColorBrush(System.Windows.Media.Color.FromRgb(85, 142, 213));
						string text8 = Path.Combine(App.Mp3Folder, RdyCmdMp3);
						if (File.Exists(text8))
						{
							try
							{
								AudioPlaybackEngine.Instance.PlaySound(text8);
							}
							catch (Exception)
							{
								SetError.Mp3PlaybackError();
							}
						}
						else
						{
							SetError.CantFindMp3Error(text8);
						}
						App.appdebug = true;
					}
					else if (text7.Equals(StbyCmd))
					{
						string text9 = Path.Combine(App.Mp3Folder, StbyCmdMp3);
						if (File.Exists(text9))
						{
							try
							{
								AudioPlaybackEngine.Instance.PlaySound(text9);
							}
							catch (Exception)
							{
								SetError.Mp3PlaybackError();
							}
						}
						else
						{
							SetError.CantFindMp3Error(text9);
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs every local command named cmd. A command without RevCmd runs, and with HasSimCmds
		/// its sim commands (those whose Partof is its name) are queued as well. A command with
		/// RevCmd is one half of a pair tracked in StoredRevCmds. For A and B naming each other:
		/// saying A runs it and stores A; saying A again only plays A's RevMp3 from
		/// App.RevMp3Folder; saying B runs B, stores B and removes A.
		/// </summary>
		public void RunDaCmd(string cmd)
		{
			foreach (ECmdLoader daLocalCmd in daLocalCmdList)
			{
				if (daLocalCmd.EName != cmd)
				{
					continue;
				}
				if (daLocalCmd.RevCmd == string.Empty)
				{
					if (daLocalCmd.HasSimCmds)
					{
						// The main command is queued before its sim commands, but on a pool they
						// may start in any order.
						dasmartThreadPool.QueueWorkItem(RunCmdWithRandomAction, cmd);
						foreach (ECmdLoader simCmd in App.go_Local.simCmdList)
						{
							if (!App.releaseCancel && simCmd.Partof == daLocalCmd.EName)
							{
								dasmartThreadPool.QueueWorkItem(RunSimCmdWithRandomAction, simCmd.EName);
							}
						}
						App.releaseCancel = false;
					}
					else
					{
						dasmartThreadPool.QueueWorkItem(RunCmdWithRandomAction, cmd);
					}
					continue;
				}
				if (StoredRevCmds.Contains(cmd))
				{
					string text = Path.Combine(App.RevMp3Folder, daLocalCmd.RevMp3);
					if (File.Exists(text))
					{
						try
						{
							AudioPlaybackEngine.Instance.PlaySound(text);
						}
						catch (Exception)
						{
							SetError.Mp3PlaybackError();
						}
					}
					else
					{
						SetError.CantFindMp3Error(text);
					}
				}
				else if (!StoredRevCmds.Contains(cmd))
				{
					dasmartThreadPool.QueueWorkItem(RunCmdWithRandomAction, cmd);
					StoredRevCmds.Add(cmd);
					string item = daLocalCmd.RevCmd;
					if (StoredRevCmds.Contains(item))
					{
						StoredRevCmds.Remove(item);
					}
				}
			}
		}

		/// <summary>
		/// Queues the runECWithRandomAction path for each non-reversible local command named cmd;
		/// reversible ones are skipped.
		/// </summary>
		public void RunDaECCmd(string cmd)
		{
			foreach (ECmdLoader daLocalCmd in daLocalCmdList)
			{
				if (daLocalCmd.EName == cmd && daLocalCmd.RevCmd == string.Empty)
				{
					dasmartThreadPool.QueueWorkItem(RunECWithRandomAction, cmd);
				}
			}
		}

		/// <summary>
		/// Pool work item for Xbox CBB commands; it runs the first daLocalCBBCmdList entry whose
		/// EName is daRun.
		/// </summary>
		public void RunCBBXBoxCmdWithRandomAction(string daRun)
		{
			daLocalCBBCmdList.Find((ECmdLoader e) => e.EName == daRun).runCBBWithRandomAction();
		}

		/// <summary>
		/// Same lookup as RunCBBXBoxCmdWithRandomAction, for joystick 1.
		/// </summary>
		public void RunCBBJoy1CmdWithRandomAction(string daRun)
		{
			daLocalCBBCmdList.Find((ECmdLoader e) => e.EName == daRun).runCBBWithRandomAction();
		}

		/// <summary>
		/// Same lookup as RunCBBXBoxCmdWithRandomAction, for joystick 2.
		/// </summary>
		public void RunCBBJoy2CmdWithRandomAction(string daRun)
		{
			daLocalCBBCmdList.Find((ECmdLoader e) => e.EName == daRun).runCBBWithRandomAction();
		}

		/// <summary>
		/// Runs the first daLocalCmdList entry named daRun, so when names repeat, each run that
		/// RunDaCmd queues uses that first entry.
		/// </summary>
		public void RunCmdWithRandomAction(string daRun)
		{
			daLocalCmdList.Find((ECmdLoader e) => e.EName == daRun).runWithRandomAction();
		}

		public void RunECWithRandomAction(string daRun)
		{
			daLocalCmdList.Find((ECmdLoader e) => e.EName == daRun).runECWithRandomAction();
		}

		/// <summary>
		/// Looks up sim commands in the live App.go_Local.simCmdList rather than in a snapshot.
		/// </summary>
		public void RunSimCmdWithRandomAction(string daRun)
		{
			App.go_Local.simCmdList.Find((ECmdLoader e) => e.EName == daRun).runSimCmdWithRandomAction();
		}

		/// <summary>
		/// Rejected speech only updates LastCmd, and only while the gate is open.
		/// </summary>
		private void engine_SpeechRecognitionRejected(object sender, SpeechRecognitionRejectedEventArgs e)
		{
			if (CmdGateOpen)
			{
				LastCmd = "No Match Found";
			}
		}

		public void CleardaList()
		{
			StoredRevCmds.Clear();
		}

		/// <summary>
		/// Only left-button-down events count. Each one toggles "LButton" in StoredKeys, so a
		/// second click removes it again; unlike key releases, this ignores SkipKeys.
		/// </summary>
		private void MouseHook_MouseEvent(InputManager.MouseHook.MouseEvents e)
		{
			string text = e.ToString();
			bool flag = false;
			if (!(text == "LButtonDown"))
			{
				return;
			}
			foreach (string storedKey in StoredKeys.ToList())
			{
				if (storedKey == "LButton")
				{
					flag = true;
				}
			}
			if (!flag)
			{
				StoredKeys.Add("LButton");
			}
			else
			{
				StoredKeys.Remove("LButton");
			}
		}

		/// <summary>
		/// Key codes are turned into Keys names, so the F1 key gives "F1", and compared with the
		/// saved key names. In Hot Mic mode any of the three keys closes the gate; in PTT mode the
		/// single key opens it.
		/// </summary>
		private void Down_Key(int e)
		{
			string text = ((System.Windows.Forms.Keys)e).ToString();
			if (HTTCModeON && (text == HTTCKey1 || text == HTTCKey2 || text == HTTCKey3))
			{
				CmdGateOpen = false;
				HTTCPressed = true;
			}
			if (PFCModeON && text == PFCKey)
			{
				CmdGateOpen = true;
				HTTCPressed = true;
			}
		}

		/// <summary>
		/// Toggles the released key's name in StoredKeys unless SkipKeys is set. For a gate key it
		/// then clears HTTCPressed and starts releaseTimer, so the gate reverses after the release
		/// time; with 300, a Hot Mic gate key released reopens the gate 300 ms later.
		/// </summary>
		private void Up_Key(int e)
		{
			string item = ((System.Windows.Forms.Keys)e).ToString();
			bool flag = true;
			foreach (string storedKey in StoredKeys.ToList())
			{
				if (item == storedKey)
				{
					flag = false;
				}
			}
			if (!SkipKeys)
			{
				if (flag)
				{
					StoredKeys.Add(item);
				}
				else
				{
					StoredKeys.Remove(item);
				}
			}
			if (HTTCModeON && (((System.Windows.Forms.Keys)e).ToString() == HTTCKey1 || ((System.Windows.Forms.Keys)e).ToString() == HTTCKey2 || ((System.Windows.Forms.Keys)e).ToString() == HTTCKey3))
			{
				HTTCPressed = false;
				releaseTimer.Start();
			}
			if (PFCModeON && ((System.Windows.Forms.Keys)e).ToString() == PFCKey)
			{
				HTTCPressed = false;
				releaseTimer.Start();
			}
		}

		/// <summary>
		/// Creates a new one-shot timer at the saved HTTCReleaseTime in milliseconds;
		/// System.Timers.Timer rejects an interval of zero or less with ArgumentException. Setting
		/// Enabled to true starts it, which CreateCmdEngine undoes at once.
		/// </summary>
		public void SetTimer()
		{
			releaseTimer = new System.Timers.Timer(App.go_Settings.HTTCReleaseTime);
			releaseTimer.Elapsed += OnTimedEvent;
			releaseTimer.AutoReset = false;
			releaseTimer.Enabled = true;
		}

		/// <summary>
		/// Runs on a thread-pool thread because the timer has no SynchronizingObject. It reverses
		/// the gate for the current mode, reopening it in Hot Mic mode and closing it in PTT mode;
		/// with neither mode on, nothing changes.
		/// </summary>
		public void OnTimedEvent(object source, ElapsedEventArgs e)
		{
			if (HTTCModeON)
			{
				CmdGateOpen = true;
			}
			if (PFCModeON)
			{
				CmdGateOpen = false;
			}
		}

		/// <summary>
		/// Carries the device level as the 0.0 to 1.0 scalar that the audio endpoint reports.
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
}
