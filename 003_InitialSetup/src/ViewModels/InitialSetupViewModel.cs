/*
 * Runs a first-run speech setup in WPF. The user passes a welcome screen, then a headset check
 * with a live microphone level meter and a System.Speech command recognizer, then a 126-step
 * training pass run by the native ESTE.dll engine, and finally a hand-off to the main app. The
 * constructor registers three native callbacks, creates six DispatcherTimers and restores progress
 * from App.SliceAppApp.ECONFIG. A one-shot step timer then opens the first screen, a 1 ms timer
 * drives the level meter, and four other timers enable buttons after fixed delays. Progress lives
 * in _topicIndex, _progress and TrainingProgress, which must move together; TrainingProgress is
 * copied to E7 so a later run can resume from it. Native callbacks set LoopOff and EngineOff,
 * which CloseApp reads to skip teardown that has already happened, and after the last topic the
 * results go to settings and are appended to an XML object in S3 on a background task.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography.X509Certificates;
using System.Speech.Recognition;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using InitialSetup.ECORE;
using InitialSetup.Models;
using InitialSetup.Resources;
using InitialSetup.Services;
using NAudio.CoreAudioApi;
using SimpleWPF.Dialog;
using SimpleWPF.Input;
using SimpleWPF.ViewModels;
using Application = System.Windows.Application;
using XmlDocument = System.Xml.XmlDocument;
using XmlElement = System.Xml.XmlElement;
using CancellationToken = System.Threading.CancellationToken;
using ApartmentState = System.Threading.ApartmentState;
using XmlWriter = System.Xml.XmlWriter;
using MemoryStream = System.IO.MemoryStream;
using StringWriter = System.IO.StringWriter;
using StreamReader = System.IO.StreamReader;
using File = System.IO.File;
using Path = System.IO.Path;

namespace InitialSetup.ViewModels
{
    /// <summary>
    /// One view model serves every setup screen. The Show* flags choose which view is visible, and
    /// each step method turns one flag off and the next one on. All screens therefore share this
    /// instance's timers, both recognizers and the progress counters, so a change to one step can
    /// affect the state that later steps read.
    /// </summary>
    public class InitialSetupViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// The delegates handed to the native library are kept in static fields. Without a managed
        /// reference, the garbage collector could free a delegate whose function pointer the
        /// library still holds and calls later. Each new instance overwrites these fields and
        /// registers its own handlers again.
        /// </summary>
        private static RecoResultCallback _callback;
        private static AverageCallback _confCallback;
        private static SecondTryCallback _secondTryCallback;
        /// <summary>
        /// This is a one-shot timer started at the end of the constructor. StepInto stops it on its
        /// first tick, 500 ms later, and then opens the first screen.
        /// </summary>
        private DispatcherTimer _stepTimer;
        /// <summary>
        /// Ticks CheckVolume, which refreshes VolumeBarLevel from the default capture device's peak
        /// meter.
        /// </summary>
        private DispatcherTimer _tryAgainTimer;
        /// <summary>
        /// Started with the headset screen; after 8 s its handler enables the audio-good button,
        /// and GotoTrainProcess stops it.
        /// </summary>
        private DispatcherTimer _listenTimer;
        /// <summary>
        /// Started by StepInto; after 5 s it enables the welcome button, and GoToHeadsetSetup stops
        /// it.
        /// </summary>
        private DispatcherTimer _welcomeBtnTimer;
        /// <summary>
        /// Started when the native loop reports a successful stop; after 6 s its handler enables
        /// the launch button, and GoToDaltevia stops it.
        /// </summary>
        private DispatcherTimer _restartTimer;
        /// <summary>
        /// Started when the training screen opens; after 11 s it enables the start-training button,
        /// and StartReco stops it.
        /// </summary>
        private DispatcherTimer _trainContinueTimer;
        WindowDialogService _windowDialogService;
        /// <summary>
        /// Holds the topic keys "1" to "126" in order, filled on a thread-pool task by
        /// LoadTopicList. Entry i therefore holds the text of i + 1, so entry 40 is "41".
        /// </summary>
        private List<string> _topicList;
        /// <summary>
        /// Index of the next _topicList entry to show. RestoreSettings seeds it from the saved
        /// progress, or with 1 on a fresh start. With 1, entry 0 is passed over and the first topic
        /// shown is "2".
        /// </summary>
        private int _topicIndex;
        /// <summary>
        /// Measures speaking time. StartReco starts it, and it stops at the last topic or on close;
        /// its elapsed whole minutes become TrainingTime.
        /// </summary>
        private Stopwatch _watch;

        /// <summary>
        /// Called only through StopReco. ContinueToNextTopic and CloseApp run it just before
        /// CloseRecoLoop.
        /// </summary>
        [DllImport("ESTE.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void StopDictation();
        
        /// <summary>
        /// Called from DisposeUnityRecoEngine, which both callers start with Task.Run. A true flag
        /// in the callback sets EngineOff.
        /// </summary>
        [DllImport("ESTE.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DisposeRecoEngine(SuccessCallback callback);

        /// <summary>
        /// Called from CloseRecoLoop. A true flag in the callback shows the completion button,
        /// starts _restartTimer and sets LoopOff.
        /// </summary>
        [DllImport("ESTE.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void StopRecoLoop(SuccessCallback callback);

        /// <summary>
        /// Receives TrainingText, which the TopicText setter keeps equal to the last non-null
        /// TopicText. The native side therefore gets either a resource prompt or a topic key such
        /// as "41". Pass/fail results arrive later through the callback registered with
        /// SetRecoResultCallback, not through this one.
        /// </summary>
        [DllImport("ESTE.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void StartListening(SuccessCallback callback, string text);

        /// <summary>
        /// startPosition gets TrainingProgress. A fresh run passes 1, and a resumed run passes the
        /// step read from E7.
        /// </summary>
        [DllImport("ESTE.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CreateRecoEngine(SuccessCallback callback, int startPosition);

        /// <summary>
        /// This delegate is declared StdCall, unlike the Cdecl callbacks below. The attribute has
        /// to match how the native code calls the pointer, or the stack is left unbalanced on a
        /// 32-bit process.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void RecoResultCallback(bool success);

        /// <summary>
        /// Registered once in the constructor. From then on, OnRecoResultRecognized receives the
        /// pass/fail results for spoken prompts.
        /// </summary>
        [DllImport("ESTE.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void SetRecoResultCallback(RecoResultCallback callback);

        /// <summary>
        /// Carries the average confidence as a float, which OnConfScoreComputed scales by 100 and
        /// rounds.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void AverageCallback(float average);

        [DllImport("ESTE.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SendAvgConf(AverageCallback callback);

        /// <summary>
        /// Carries a count that OnSecondTryTotalSent copies unchanged into TotalSecondTryCount.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SecondTryCallback(int count);

        [DllImport("ESTE.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SendSecondTryCount(SecondTryCallback callback);

        // Delegate type for success/failure callbacks
        public delegate void SuccessCallback(bool success);

        public ObservableCollection<float> RecResults { get; private set; }
        /// <summary>
        /// Set to true at the end of StartTuningEngine and back to false in StopTuningEngine.
        /// </summary>
        public bool IsListening = false;
        /// <summary>
        /// The profile id. It is read from LastSpeechProfile, or created as a new GUID and saved
        /// there on a first run. It is written as the uuid attribute of the uploaded record.
        /// </summary>
        public string TrainID;
        /// <summary>
        /// UTC time taken once in the constructor, formatted with the date_format resource and sent
        /// with the uploaded record.
        /// </summary>
        public string TrainDateTime;

        /// <summary>
        /// The views bind to these commands. Each one is a RelayCommand wired to a private method
        /// in the constructor.
        /// </summary>
        public ICommand ContinueListeningCommand { get; private set; }
        public ICommand StopRecoListeningCommand { get; private set; }
        public ICommand CreateEngineCommand { get; private set; }
        public ICommand StartRecoListeningCommand { get; private set; }
        public ICommand ChangeInputDeviceCommand { get; private set; }
        public ICommand ChangeOutputDeviceCommand { get; private set; }
        public ICommand LaunchLangCommand { get; private set; }
        public ICommand LaunchSupportCommand { get; private set; }
        public ICommand GotoHeadsetSetupViewCommand { get; private set; }
        public ICommand GotoTrainProcessViewCommand { get; private set; }
        public ICommand GotoDalteviaViewCommand { get; private set; }
        public ICommand RestartCommand { get; private set; }
        public ICommand CloseAppCommand { get; private set; }

        /// <summary>
        /// Enabled by the restart-timer handler 6 s after the native loop reports it has stopped.
        /// </summary>
        private bool _enableLaunchBtn;
        public bool EnableLaunchBtn
        {
            get => _enableLaunchBtn;
            set => OnPropertyChanged(ref _enableLaunchBtn, value);
        }

        /// <summary>
        /// Enabled 5 s after StepInto starts the welcome timer.
        /// </summary>
        private bool _enableWelcomeBtn;
        public bool EnableWelcomeBtn
        {
            get => _enableWelcomeBtn;
            set => OnPropertyChanged(ref _enableWelcomeBtn, value);
        }

        /// <summary>
        /// Enabled 8 s after the headset screen opens.
        /// </summary>
        private bool _enableAudioGoodBtn;
        public bool EnableAudioGoodBtn
        {
            get => _enableAudioGoodBtn;
            set => OnPropertyChanged(ref _enableAudioGoodBtn, value);
        }

        /// <summary>
        /// Enabled 11 s after the training screen opens.
        /// </summary>
        private bool _enableStartTrainBtn;
        public bool EnableStartTrainBtn
        {
            get => _enableStartTrainBtn;
            set => OnPropertyChanged(ref _enableStartTrainBtn, value);
        }

        /// <summary>
        /// Set by the dispose callback on success. CloseApp skips the native teardown when this
        /// flag or LoopOff is already true.
        /// </summary>
        private bool _engineOff;
        public bool EngineOff
        {
            get => _engineOff;
            set => OnPropertyChanged(ref _engineOff, value);
        }

        /// <summary>
        /// Set by OnStopRecoLoopSuccess. Together with EngineOff, it tells CloseApp that the
        /// training loop no longer needs stopping.
        /// </summary>
        private bool _loopOff;
        public bool LoopOff
        {
            get => _loopOff;
            set => OnPropertyChanged(ref _loopOff, value);
        }

        /// <summary>
        /// Whole minutes of training, truncated by an int cast, so 7.9 elapsed minutes give 7.
        /// </summary>
        private int _trainingTime;
        public int TrainingTime
        {
            get => _trainingTime;
            set => OnPropertyChanged(ref _trainingTime, value);
        }

        /// <summary>
        /// The latest count from the native second-try callback. It is saved in E10 and uploaded
        /// with the results.
        /// </summary>
        private int _totalSecondTryCount;
        public int TotalSecondTryCount
        {
            get => _totalSecondTryCount;
            set => OnPropertyChanged(ref _totalSecondTryCount, value);
        }

        /// <summary>
        /// The progress shown to the user. It mirrors _progress, which Progress increments once per
        /// topic, and it is written to E7 so RestoreSettings can resume from it.
        /// </summary>
        private int _trainingProgress;
        public int TrainingProgress
        {
            get => _trainingProgress;
            set => OnPropertyChanged(ref _trainingProgress, value);
        }

        /// <summary>
        /// Turns the prompt text green. OnRecoResultRecognized sets it on success, and it is
        /// cleared whenever a new topic or screen is shown.
        /// </summary>
        private bool _setTextGreen;

        public bool SetTextGreen
        {
            get => _setTextGreen;
            set => OnPropertyChanged(ref _setTextGreen, value);
        }

        /// <summary>
        /// The native average confidence as a whole percent; a callback value of 0.8765 becomes 88.
        /// </summary>
        private int _averageConfidence;

        public int AverageConfidence
        {
            get => _averageConfidence;
            set => OnPropertyChanged(ref _averageConfidence, value);
        }

        private bool _secondTry;

        public bool SecondTry
        {
            get => _secondTry;
            set => OnPropertyChanged(ref _secondTry, value);
        }

        /// <summary>
        /// Image for the current topic. UpdateTopicImage replaces it on the UI thread.
        /// </summary>
        private BitmapImage _topicImage;

        public BitmapImage TopicImage
        {
            get => _topicImage;
            set => OnPropertyChanged(ref _topicImage, value);
        }

        private string _topicText;

        public string TopicText
        {
            get => _topicText;
            set
            {
                OnPropertyChanged(ref _topicText, value);
                // TrainingText follows every non-null TopicText, and TrainingText is what
                // StartListening sends to the native side. Setting TopicText to null leaves the
                // previous training text in place.
                if (TopicText != null)
                {
                    TrainingText = TopicText;
                }
            }
        }

        private string _trainingText;

        public string TrainingText
        {
            get => _trainingText;
            set => OnPropertyChanged(ref _trainingText, value);
        }

        /// <summary>
        /// Microphone peak level from 0 to 100, set by CheckVolume. It is 0 when no default capture
        /// device exists.
        /// </summary>
        private int _volumeBarLevel;
        public int VolumeBarLevel
        {
            get => _volumeBarLevel;
            set => OnPropertyChanged(ref _volumeBarLevel, value);
        }

        private string _confidenceWord;
        public string ConfidenceWord
        {
            get => _confidenceWord;
            set => OnPropertyChanged(ref _confidenceWord, value);
        }

        private int _confLevel;
        public int ConfLevel
        {
            get => _confLevel;
            set
            {
                OnPropertyChanged(ref _confLevel, value);
                // Every change is copied into the shared config object but not saved here; the
                // constructor's assignment of 92 goes through this path too.
                App.SliceAppApp.ECONFIG.ConfLevel = ConfLevel;

            }
        }

        private bool _isAViewActive;
        public bool IsAViewActive
        {
            get => _isAViewActive;
            set
            {
                OnPropertyChanged(ref _isAViewActive, value);
                // Each time a view sets this to true, the default devices are read again and the
                // saved mic volume is applied again.
                if (IsAViewActive)
                {
                    SetupAudio();
                }
            }
        }

        /// <summary>
        /// Saved mic volume in percent, copied from config by RestoreSettings. SetupAudio reads the
        /// config value directly rather than this property.
        /// </summary>
        private int _micVolume;
        public int MicVolume
        {
            get => _micVolume;
            set => OnPropertyChanged(ref _micVolume, value);
        }

        private string _eSelectedInput;
        public string ESelectedInput
        {
            get => _eSelectedInput;
            set
            {
                OnPropertyChanged(ref _eSelectedInput, value);
                // The friendly name of the chosen input device is stored as LastAudioInput in
                // config.
                App.SliceAppApp.ECONFIG.LastAudioInput = ESelectedInput;
            }
        }

        private string _eSelectedOutput;
        public string ESelectedOutput
        {
            get => _eSelectedOutput;
            set
            {
                OnPropertyChanged(ref _eSelectedOutput, value);
                // The friendly name of the chosen output device is stored as LastAudioOutput in
                // config.
                App.SliceAppApp.ECONFIG.LastAudioOutput = ESelectedOutput;
            }
        }

        /// <summary>
        /// The default render endpoint for the Console role, assigned by SetupAudio.
        /// </summary>
        private MMDevice _eOutputDevice;
        public MMDevice EOutputDevice
        {
            get => _eOutputDevice;
            set => OnPropertyChanged(ref _eOutputDevice, value);
        }


        /// <summary>
        /// The default capture endpoint for the Console role, assigned by SetupAudio. UpdateVolume
        /// reads its volume, so it has to be set before UpdateVolume runs.
        /// </summary>
        private MMDevice _eInputDevice;
        public MMDevice EInputDevice
        {
            get => _eInputDevice;
            set => OnPropertyChanged(ref _eInputDevice, value);
        }

        /// <summary>
        /// Raised by UpdateVolume with a null sender and the input device's master volume as a
        /// scalar from 0 to 1.
        /// </summary>
        public event EventHandler<VolumeEventArgs> VolumeChanged;

        private bool _showTrainStartBtn;
        public bool ShowTrainStartBtn
        {
            get => _showTrainStartBtn;
            set => OnPropertyChanged(ref _showTrainStartBtn, value);
        }

        private bool _showTopicText;
        public bool ShowTopicText
        {
            get => _showTopicText;
            set => OnPropertyChanged(ref _showTopicText, value);
        }

        private bool _showRepeatTitle;
        public bool ShowRepeatTitle
        {
            get => _showRepeatTitle;
            set => OnPropertyChanged(ref _showRepeatTitle, value);
        }

        private bool _showContinueBtn;
        public bool ShowContinueBtn
        {
            get => _showContinueBtn;
            set => OnPropertyChanged(ref _showContinueBtn, value);
        }

        private bool _showTrainCompleteBtn;
        public bool ShowTrainCompleteBtn
        {
            get => _showTrainCompleteBtn;
            set => OnPropertyChanged(ref _showTrainCompleteBtn, value);
        }

        private bool _showRepeatMessage;
        public bool ShowRepeatMessage
        {
            get => _showRepeatMessage;
            set => OnPropertyChanged(ref _showRepeatMessage, value);
        }

        private bool _showStartTuningBtn;
        public bool ShowStartTuningBtn
        {
            get => _showStartTuningBtn;
            set => OnPropertyChanged(ref _showStartTuningBtn, value);
        }

        /// <summary>
        /// Besides choosing the view, CloseApp reads this flag to decide whether the native engine
        /// may need stopping.
        /// </summary>
        private bool _showTrainProcessView;
        public bool ShowTrainProcessView
        {
            get => _showTrainProcessView;
            set => OnPropertyChanged(ref _showTrainProcessView, value);
        }

        private bool _showLangView;

        public bool ShowLangView
        {
            get => _showLangView;
            set => OnPropertyChanged(ref _showLangView, value);
        }

        private bool _showHeadsetSetupView;
        public bool ShowHeadsetSetupView
        {
            get => _showHeadsetSetupView;
            set => OnPropertyChanged(ref _showHeadsetSetupView, value);
        }

        private bool _showSetupWelcomeView;
        public bool ShowSetupWelcomeView
        {
            get => _showSetupWelcomeView;
            set => OnPropertyChanged(ref _showSetupWelcomeView, value);
        }

        /// <summary>
        /// Text for the help panel. Each screen change swaps in a different resource string.
        /// </summary>
        private string _helpContent;
        public string HelpContent
        {
            get => _helpContent;
            set => OnPropertyChanged(ref _helpContent, value);
        }

        private bool _showHelp;
        public bool ShowHelp
        {
            get => _showHelp;
            set => OnPropertyChanged(ref _showHelp, value);
        }

        private DialogService _dialogService;
        private readonly DialogWindow _dialogWindow;
        /// <summary>
        /// System.Speech recognizer used only on the headset screen. It is separate from the native
        /// engine that runs the training topics.
        /// </summary>
        private SpeechRecognitionEngine _speechRecognitionEngine;
        private readonly SolidColorBrush _greenColour = new SolidColorBrush(Color.FromRgb(144, 238, 144));
        private readonly SolidColorBrush _whiteColour = new SolidColorBrush(Color.FromRgb(255, 255, 255));

        /// <summary>
        /// The order of setup matters. Callbacks are registered before any native call, and
        /// RestoreSettings runs before SetupAudio and before CreateEngine reads TrainingProgress.
        /// The step timer starts after the fields its handler uses are ready.
        /// </summary>
        public InitialSetupViewModel()
        {
            _watch = new Stopwatch();
            // The counter starts at 0. RestoreSettings overwrites it only when saved progress
            // exists, so on a fresh start the first Progress call yields 1.
            _progress = 0;

            // Registering here means results reach this instance from the first StartListening
            // onwards.
            _callback = new RecoResultCallback(OnRecoResultRecognized);
            SetRecoResultCallback(_callback);

            _confCallback = OnConfScoreComputed;
            SendAvgConf(_confCallback);

            _secondTryCallback = OnSecondTryTotalSent;
            SendSecondTryCount(_secondTryCallback);

            // The step timer is not started until the end of the constructor.
            _stepTimer = new DispatcherTimer();
            _stepTimer.Interval = TimeSpan.FromMilliseconds(500);
            _stepTimer.Tick += StepInto;

            _tryAgainTimer = new DispatcherTimer();
            // A 1 ms interval on a DispatcherTimer means the volume check runs as often as the UI
            // dispatcher allows. It is started in GoToHeadsetSetup and stopped only in GoToDaltevia.
            _tryAgainTimer.Interval = TimeSpan.FromMilliseconds(1);
            _tryAgainTimer.Tick += CheckVolume;

            // The timers below are created stopped. Each handler only sets one Enable flag, and
            // because the handlers do not stop their timers, later ticks set the same flag to true
            // again.
            _listenTimer = new DispatcherTimer();
            _listenTimer.Interval = TimeSpan.FromMilliseconds(8000);
            _listenTimer.Tick += OnListenTimeup;

            _welcomeBtnTimer = new DispatcherTimer();
            _welcomeBtnTimer.Interval = TimeSpan.FromMilliseconds(5000);
            _welcomeBtnTimer.Tick += OnWelcomeBtnTimerTimeup;

            _trainContinueTimer = new DispatcherTimer();
            _trainContinueTimer.Interval = TimeSpan.FromMilliseconds(11000);
            _trainContinueTimer.Tick += OnTrainContinueTimeup;

            _restartTimer = new DispatcherTimer();
            _restartTimer.Interval = TimeSpan.FromMilliseconds(6000);
            _restartTimer.Tick += OnWelcomeBtnTimeup;

            ShowSetupWelcomeView = true;
            ShowHelp = false;
            ShowStartTuningBtn = true;
            ShowRepeatMessage = false;
            SecondTry = false;

            ContinueListeningCommand = new RelayCommand(ContinueToNextTopic);
            StopRecoListeningCommand = new RelayCommand(StopReco);
            StartRecoListeningCommand = new RelayCommand(StartReco);

            CreateEngineCommand = new RelayCommand(CreateEngine);
            ChangeInputDeviceCommand = new RelayCommand(ChangeInputDevice);
            ChangeOutputDeviceCommand = new RelayCommand(ChangeOutputDevice);

            CloseAppCommand = new RelayCommand(CloseApp);
            GotoHeadsetSetupViewCommand = new RelayCommand(GoToHeadsetSetup);
            GotoTrainProcessViewCommand = new RelayCommand(GotoTrainProcess);
            GotoDalteviaViewCommand = new RelayCommand(GoToDaltevia);
            LaunchLangCommand = new RelayCommand(LaunchLang);
            LaunchSupportCommand = new RelayCommand(LaunchSupport);
            RestartCommand = new RelayCommand(Restart);

            _dialogWindow = new DialogWindow();
            _dialogService = new DialogService(_dialogWindow);
            // Progress and mic volume are loaded before SetupAudio, which applies the saved volume
            // from config to the input device.
            RestoreSettings();
            SetupAudio();
            // Starting the step timer last means StepInto first runs 500 ms after construction.
            _stepTimer.Start();
            _windowDialogService = new WindowDialogService();
            RecResults = new ObservableCollection<float>();
            HelpContent = Translation.help_content_style;
            // The assignment goes through the ConfLevel setter, so 92 is also written into the
            // config object.
            ConfLevel = 92;
            //generate id and time stamp
            if (App.SliceAppApp.ECONFIG.LastSpeechProfile == String.Empty)
            {
                // When no profile id is stored, a new GUID becomes the id and is saved at once, so
                // later runs reuse it as TrainID.
                var initGuid = Guid.NewGuid();
                App.SliceAppApp.ECONFIG.LastSpeechProfile = initGuid.ToString();
                App.SliceAppApp.ECONFIG.SaveESettings();
                TrainID = initGuid.ToString();
            }
            else
            {
                TrainID = App.SliceAppApp.ECONFIG.LastSpeechProfile;
            }
            // The timestamp is taken once per instance, so every record uploaded by this instance
            // carries the same value.
            TrainDateTime = DateTime.UtcNow.ToString(Translation.date_format);

        }

        /// <summary>
        /// Tick handler of _stepTimer. Stopping the timer first makes this run only once.
        /// </summary>
        private void StepInto(object sender, EventArgs e)
        {
            _stepTimer.Stop();
            // When this flag is false, only the language screen is shown. The topic list is not
            // loaded, the welcome timer stays off and no sound is played.
            if (!App.SliceAppApp.EroddSmrethThgir)
            {
                ShowSetupWelcomeView = false;
                ShowLangView = true;
                HelpContent = Translation.topicText_waiting;
            }
            else
            {
                _welcomeBtnTimer.Start();
                // The list is built on the thread pool. Its first reader is ContinueToNextTopic,
                // which runs after the headset and training screens.
                Task.Run(() => LoadTopicList());
                string filePath = Path.Combine(App.SliceAppApp.DATAPATH, Translation.mp3_path_playbutton);

                // Check if the file exists and play it
                if (File.Exists(filePath))
                {
                    // A playback exception and a missing file are both reported through PRDE, and
                    // setup continues either way.
                    try
                    {
                        AudioPlaybackEngine.Instance.PlaySound(filePath);
                    }
                    catch (Exception)
                    {
                        App.SliceAppApp.PRDE.Mp3PlaybackError();
                    }
                }
                else
                {
                    App.SliceAppApp.PRDE.CantFindMp3Error(filePath);
                }
            }
        }

        /// <summary>
        /// Assigns the 126 keys to _topicList. The Delay(1) makes the method yield before the
        /// assignment happens.
        /// </summary>
        private async Task LoadTopicList()
        {
            await Task.Delay(1);
            // These keys must match the case labels of UpdateTrainingProgress. A key with no case
            // would skip both the progress step and the image change.
            _topicList = new List<string>
            {
                "1", "2", "3", "4", "5", "6", "7", "8", "9", "10",
                "11", "12", "13", "14", "15", "16", "17", "18", "19", "20",
                "21", "22", "23", "24", "25", "26", "27", "28", "29", "30",
                "31", "32", "33", "34", "35", "36", "37", "38", "39", "40",
                "41", "42", "43", "44", "45", "46", "47", "48", "49", "50",
                "51", "52", "53", "54", "55", "56", "57", "58", "59", "60",
                "61", "62", "63", "64", "65", "66", "67", "68", "69", "70",
                "71", "72", "73", "74", "75", "76", "77", "78", "79", "80",
                "81", "82", "83", "84", "85", "86", "87", "88", "89", "90",
                "91", "92", "93", "94", "95", "96", "97", "98", "99", "100",
                "101", "102", "103", "104", "105", "106", "107", "108", "109", "110",
                "111", "112", "113", "114", "115", "116", "117", "118", "119", "120",
                "121", "122", "123", "124", "125", "126"
            };
        }

        /// <summary>
        /// Maps a topic key to its image and advances progress once. Each of the 126 cases calls
        /// Progress, so TrainingProgress moves by one per topic. Any other string falls to default,
        /// where only SetTextGreen is cleared.
        /// </summary>
        private void UpdateTrainingProgress(string step)
        {
            // Clears the green state left by the previous recognized prompt, whatever key is
            // passed.
            SetTextGreen = false;

            switch (step)
            {
                // Runs of consecutive keys share one image; for example, keys 2 to 6 all use
                // image_topic_02. Changing a group's image means editing each of its cases.
                case "1":
                    Progress();
                    UpdateTopicImage(Translation.image_microphone);
                    break;
                case "2":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_02);
                    break;
                case "3":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_02);
                    break;
                case "4":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_02);
                    break;
                case "5":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_02);
                    break;
                case "6":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_02);
                    break;
                case "7":
                    Progress();
                    UpdateTopicImage(Translation.image_microphone);
                    break;
                case "8":
                    Progress();
                    UpdateTopicImage(Translation.image_microphone);
                    break;
                case "9":
                    Progress();
                    UpdateTopicImage(Translation.image_microphone);
                    break;
                case "10":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_03);
                    break;
                case "11":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_03);
                    break;
                case "12":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_04);
                    break;
                case "13":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_03);
                    break;
                case "14":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_05);
                    break;
                case "15":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_06);
                    break;
                case "16":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_06);
                    break;
                case "17":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_06);
                    break;
                case "18":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_07);
                    break;
                case "19":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_07);
                    break;
                case "20":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_08);
                    break;
                case "21":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_08);
                    break;
                case "22":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_09);
                    break;
                case "23":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_09);
                    break;
                case "24":
                    Progress();
                    UpdateTopicImage(Translation.image_microphone);
                    break;
                case "25":
                    Progress();
                    UpdateTopicImage(Translation.image_microphone);
                    break;
                case "26":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_10);
                    break;
                case "27":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_10);
                    break;
                case "28":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_11);
                    break;
                case "29":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_12);
                    break;
                case "30":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_12);
                    break;
                case "31":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_12);
                    break;
                case "32":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_13);
                    break;
                case "33":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_14);
                    break;
                case "34":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_14);
                    break;
                case "35":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_14);
                    break;
                case "36":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_15);
                    break;
                case "37":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_15);
                    break;
                case "38":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_16);
                    break;
                case "39":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_16);
                    break;
                case "40":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_17);
                    break;
                case "41":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_18);
                    break;
                case "42":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_18);
                    break;
                case "43":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_18);
                    break;
                case "44":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_18);
                    break;
                case "45":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_19);
                    break;
                case "46":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_16);
                    break;
                case "47":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_20);
                    break;
                case "48":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_20);
                    break;
                case "49":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_20);
                    break;
                case "50":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_21);
                    break;
                case "51":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_21);
                    break;
                case "52":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_21);
                    break;
                case "53":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_22);
                    break;
                case "54":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_22);
                    break;
                case "55":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_23);
                    break;
                case "56":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_23);
                    break;
                case "57":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_24);
                    break;
                case "58":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_25);
                    break;
                case "59":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_25);
                    break;
                case "60":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_26);
                    break;
                case "61":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_26);
                    break;
                case "62":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_27);
                    break;
                case "63":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_27);
                    break;
                case "64":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_27);
                    break;
                case "65":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_28);
                    break;
                case "66":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_29);
                    break;
                case "67":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_29);
                    break;
                case "68":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_30);
                    break;
                case "69":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_31);
                    break;
                case "70":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_31);
                    break;
                case "71":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_31);
                    break;
                case "72":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_32);
                    break;
                case "73":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_32);
                    break;
                case "74":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_32);
                    break;
                case "75":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_32);
                    break;
                case "76":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_32);
                    break;
                case "77":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_32);
                    break;
                case "78":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_33);
                    break;
                case "79":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_33);
                    break;
                case "80":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_33);
                    break;
                case "81":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_34);
                    break;
                case "82":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_34);
                    break;
                case "83":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_34);
                    break;
                case "84":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_34);
                    break;
                case "85":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_34);
                    break;
                case "86":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_34);
                    break;
                case "87":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_34);
                    break;
                case "88":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_35);
                    break;
                case "89":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_35);
                    break;
                case "90":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_36);
                    break;
                case "91":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_36);
                    break;
                case "92":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_37);
                    break;
                case "93":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_37);
                    break;
                case "94":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_38);
                    break;
                case "95":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_39);
                    break;
                case "96":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_39);
                    break;
                case "97":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_40);
                    break;
                case "98":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_40);
                    break;
                case "99":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_40);
                    break;
                case "100":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_41);
                    break;
                case "101":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_42);
                    break;
                case "102":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_42);
                    break;
                case "103":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_42);
                    break;
                case "104":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_42);
                    break;
                case "105":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_43);
                    break;
                case "106":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_43);
                    break;
                case "107":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_44);
                    break;
                case "108":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_44);
                    break;
                case "109":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_44);
                    break;
                case "110":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_45);
                    break;
                case "111":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_46);
                    break;
                case "112":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_46);
                    break;
                case "113":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_46);
                    break;
                case "114":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_47);
                    break;
                case "115":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_48);
                    break;
                case "116":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_48);
                    break;
                case "117":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_48);
                    break;
                case "118":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_48);
                    break;
                case "119":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_49);
                    break;
                case "120":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_49);
                    break;
                case "121":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_49);
                    break;
                case "122":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_50);
                    break;
                case "123":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_50);
                    break;
                case "124":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_51);
                    break;
                case "125":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_52);
                    break;
                case "126":
                    Progress();
                    UpdateTopicImage(Translation.image_topic_53);
                    break;
                // Unknown keys leave both the progress count and the image unchanged.
                default:
                    break;
            }

        }

        /// <summary>
        /// Count of topics passed. RestoreSettings seeds it from saved progress, and Progress
        /// copies it to TrainingProgress.
        /// </summary>
        private int _progress;

        /// <summary>
        /// Example on a fresh start: _progress begins at 0, so the first topic shown ("2") sets
        /// TrainingProgress to 1 and topic "3" sets it to 2.
        /// </summary>
        private void Progress()
        {
            _progress++;
            TrainingProgress = _progress;
        }

        /// <summary>
        /// Dispatcher.Invoke builds the BitmapImage on the UI thread that owns the bound view and
        /// blocks the caller until it is set; on the UI thread itself it runs at once.
        /// RelativeOrAbsolute accepts both kinds of path from the resources.
        /// </summary>
        public void UpdateTopicImage(string imagePath)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                TopicImage = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));
            });
        }


        /// <summary>
        /// Moves from the welcome screen to the headset screen. It starts the System.Speech tuning
        /// recognizer and the level meter, stops the welcome timer, and starts the 8 s timer for
        /// the audio-good button.
        /// </summary>
        private void GoToHeadsetSetup()
        {
            StartTuningEngine();
            _tryAgainTimer.Start();
            _welcomeBtnTimer.Stop();
            _listenTimer.Start();
            ShowSetupWelcomeView = false;
            ShowHeadsetSetupView = true;
            // With no arguments, string.Format returns the resource text with any doubled braces
            // collapsed. A placeholder such as {0} in that text would throw FormatException.
            HelpContent = string.Format(Translation.help_content_tuning, Array.Empty<object>());
            string filePath = Path.Combine(App.SliceAppApp.DATAPATH, Translation.mp3_path_tuning_speak);

            // Check if the file exists and play it
            if (File.Exists(filePath))
            {
                try
                {
                    AudioPlaybackEngine.Instance.PlaySound(filePath);
                }
                catch (Exception)
                {
                    App.SliceAppApp.PRDE.Mp3PlaybackError();
                }
            }
            else
            {
                App.SliceAppApp.PRDE.CantFindMp3Error(filePath);
            }
        }

        /// <summary>
        /// Moves from the headset screen to training. The tuning recognizer is stopped and disposed
        /// before CreateEngine starts the native engine at TrainingProgress, and the 11 s timer
        /// then gates the start button.
        /// </summary>
        private void GotoTrainProcess()
        {
            StopTuningEngine();
            _listenTimer.Stop();
            _trainContinueTimer.Start();
            CreateEngine();
            ShowHeadsetSetupView = false;
            ShowTrainProcessView = true;
            TopicText = Translation.topicText_waiting;
            ShowTopicText = true;
            UpdateTopicImage(Translation.image_go);
            SetTextGreen = false;
            HelpContent = Translation.topicText_waiting;
            ShowTrainStartBtn = true;
            // Progress is stored in config but not saved here. CloseApp, the finish branch of
            // ContinueToNextTopic and GoToDaltevia each call SaveESettings.
            App.SliceAppApp.ECONFIG.E7 = Convert.ToString(TrainingProgress);

            string filePath = Path.Combine(App.SliceAppApp.DATAPATH, Translation.mp3_path_continue);

            // Check if the file exists and play it
            if (File.Exists(filePath))
            {
                try
                {
                    AudioPlaybackEngine.Instance.PlaySound(filePath);
                }
                catch (Exception)
                {
                    App.SliceAppApp.PRDE.Mp3PlaybackError();
                }
            }
            else
            {
                App.SliceAppApp.PRDE.CantFindMp3Error(filePath);
            }
        }

        /// <summary>
        /// The last step: it marks setup as done, saves the config, stops the level meter and hands
        /// control to LaunchApp.
        /// </summary>
        private void GoToDaltevia()
        {
            _restartTimer.Stop();
            App.SliceAppApp.ECONFIG.SetDone = true;
            App.SliceAppApp.ECONFIG.SaveESettings();
            _tryAgainTimer.Stop();
            App.SliceAppApp.LaunchApp();
        }

        /// <summary>
        /// The ms-settings:speech URI opens the Windows speech settings page. ErrorDialog asks for
        /// the system error dialog if the page cannot be started.
        /// </summary>
        private void LaunchLang()
        {
            Process p = new Process();
            p.StartInfo.FileName = @"ms-settings:speech";
            p.StartInfo.ErrorDialog = true;
            p.Start();
        }

        private void LaunchSupport()
        {
            App.SliceAppApp.SupportForm();
        }

        /// <summary>
        /// Stores progress so a later run can resume. It tears down the native engine only while
        /// the training screen is up and neither LoopOff nor EngineOff has been set. The dispose
        /// runs on the thread pool, so this method does not wait for it.
        /// </summary>
        private void CloseApp()
        {
            _watch.Stop();
            App.SliceAppApp.ECONFIG.E7 = Convert.ToString(TrainingProgress);
            if (ShowTrainProcessView)
            {
                if (!EngineOff && !LoopOff)
                {
                    StopReco();
                    CloseRecoLoop();
                    Task.Run(() => DisposeUnityRecoEngine());
                }
            }
            // Settings are saved before the app is told to close, so the stored progress is kept.
            App.SliceAppApp.ECONFIG.SaveESettings();
            App.SliceAppApp.CloseApp();
        }

        /// <summary>
        /// Starts PowerShell with a command line built from the System folder path and several
        /// resource strings. The new process is not waited on.
        /// </summary>
        private void Restart()
        {
            string powershellPath;
            string windowsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.System);

            powershellPath = windowsDirectory + Translation.powershell_removemodule_6_exe_path;
            string systemDirectory = Environment.GetFolderPath(Environment.SpecialFolder.System);
            string powershellExe = systemDirectory + Translation.powershell_exe_path;
            Process.Start(
                new ProcessStartInfo(powershellExe, Translation.powershell_removemodule_5_valvozo + powershellPath + Translation.powershell_removemodule_1));
        }

        private void OnWelcomeBtnTimerTimeup(object sender, EventArgs e)
        {
            EnableWelcomeBtn = true;
        }

        private void OnListenTimeup(object sender, EventArgs e)
        {
            EnableAudioGoodBtn = true;
        }

        private void OnTrainContinueTimeup(object sender, EventArgs e)
        {
            EnableStartTrainBtn = true;
        }

        /// <summary>
        /// Handler of _restartTimer despite its name; it enables the launch button.
        /// </summary>
        private void OnWelcomeBtnTimeup(object sender, EventArgs e)
        {
            EnableLaunchBtn = true;
        }

        /// <summary>
        /// Example: E7 = "40" sets TrainingProgress, _topicIndex and _progress to 40, so the next
        /// topic key is "41". A stored value that is not an integer makes Convert.ToInt32 throw
        /// FormatException, which ends the constructor.
        /// </summary>
        private void RestoreSettings()
        {
            if (App.SliceAppApp.ECONFIG.E7 != string.Empty)
            {
                TrainingProgress = Convert.ToInt32(App.SliceAppApp.ECONFIG.E7);
                _topicIndex = TrainingProgress;
                _progress = TrainingProgress;
            }
            else
            {
                TrainingProgress = 1;
                _topicIndex = 1;
            }

            MicVolume = App.SliceAppApp.ECONFIG.MicVolume;
        }

        /// <summary>
        /// Uses the Console-role default devices. For example, a config MicVolume of 75 sets the
        /// input master scalar to 0.75, and VolumeChanged then reports 0.75.
        /// </summary>
        public void SetupAudio()
        {
            var enumerator = new MMDeviceEnumerator();

            // Only the capture endpoint is checked here. When it is absent, the error is reported
            // and no device properties change.
            if (enumerator.HasDefaultAudioEndpoint(DataFlow.Capture, Role.Console))
            {
                EInputDevice = enumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Console);
                ESelectedInput = EInputDevice.FriendlyName;

                EOutputDevice = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Console);
                ESelectedOutput = EOutputDevice.FriendlyName;

                var getvolume = (float)App.SliceAppApp.ECONFIG.MicVolume / 100f;
                EInputDevice.AudioEndpointVolume.MasterVolumeLevelScalar = getvolume;
                UpdateVolume();
            }
            else
            {
                App.SliceAppApp.PRDE.SetVolumeError();
            }
        }

        /// <summary>
        /// Runs on every tick of _tryAgainTimer with a new enumerator, so a change of default
        /// capture device shows on the next tick. MasterPeakValue is a scalar from 0 to 1, so a
        /// peak of 0.437 shows as 44.
        /// </summary>
        private void CheckVolume(object sender, EventArgs e)
        {
            var enumerator = new MMDeviceEnumerator();
            if (!enumerator.HasDefaultAudioEndpoint(DataFlow.Capture, Role.Console))
            {
                VolumeBarLevel = 0;
                return;
            }
            var defaultDevice = enumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Console);
            VolumeBarLevel = (int)Math.Round(defaultDevice.AudioMeterInformation.MasterPeakValue * 100);

        }

        /// <summary>
        /// Reads EInputDevice, so it has to run after SetupAudio has assigned the device, as
        /// SetupAudio itself does.
        /// </summary>
        public void UpdateVolume()
        {
            this.VolumeChanged?.Invoke(null, new VolumeEventArgs(EInputDevice.AudioEndpointVolume.MasterVolumeLevelScalar));
        }

        /// <summary>
        /// Opens the control panel applet named in the resources, passing the recording argument,
        /// and points the help text at it.
        /// </summary>
        private void ChangeInputDevice()
        {
            Process.Start(Translation.application_cpl_path, Translation.recording_cpl_recording_valvozo);
            HelpContent = Translation.help_content_input_launch;
        }

        /// <summary>
        /// Same pattern as ChangeInputDevice, but with the sound-applet argument and the output
        /// help text.
        /// </summary>
        private void ChangeOutputDevice()
        {
            Process.Start(Translation.application_cpl_path, Translation.mmsys_cpl_sound_valvozo);
            HelpContent = Translation.help_content_output_launch;
        }

        /// <summary>
        /// Bound to CreateEngineCommand and also called directly by GotoTrainProcess. The native
        /// side starts at the current TrainingProgress.
        /// </summary>
        private void CreateEngine()
        {
            CreateRecoEngine(CreateEngineCallback, TrainingProgress);
        }

        private void CreateEngineCallback(bool success)
        {
            if (success)
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// f * 100 is rounded with Math.Round, which rounds halves to even; 0.8765 gives 87.65 and
        /// then 88.
        /// </summary>
        private void OnConfScoreComputed(float f)
        {
            int roundedNumber = (int)Math.Round(f * 100f);
            AverageConfidence = roundedNumber;
        }

        private void OnSecondTryTotalSent(int count)
        {
            TotalSecondTryCount = count;
        }

        /// <summary>
        /// Shows the next key, advances progress and asks the native engine to listen for it. Trace
        /// from a fresh start: _topicIndex 1 shows "2" and moves to 2. Once _topicIndex reaches
        /// 126, the finish branch runs instead.
        /// </summary>
        private void ContinueToNextTopic()
        {
            ShowContinueBtn = false;
            // The finish branch runs when _topicIndex reaches the list count of 126, and on every
            // call after that.
            if (_topicIndex < _topicList.Count)
            {
                TopicText = _topicList[_topicIndex];
                _topicIndex++;
                // Progress and the image change before the listen starts. TrainingText already
                // holds the key through the TopicText setter.
                UpdateTrainingProgress(TopicText);
                StartListening(new SuccessCallback(OnRecoResultSuccess), TrainingText);
                SetTextGreen = false;
            }
            else
            {
                string filePath = Path.Combine(App.SliceAppApp.DATAPATH, Translation.mp3_path_excellent);

                // Check if the file exists and play it
                if (File.Exists(filePath))
                {
                    try
                    {
                        AudioPlaybackEngine.Instance.PlaySound(filePath);
                    }
                    catch (Exception) { App.SliceAppApp.PRDE.Mp3PlaybackError(); }
                }
                else
                {
                    App.SliceAppApp.PRDE.CantFindMp3Error(filePath);
                }
                // Teardown order: stop the current listen, close the loop, then dispose the engine
                // on the thread pool. The loop callback sets LoopOff and starts the timer for the
                // launch button.
                StopReco();
                CloseRecoLoop();
                _watch.Stop();
                // The cast truncates, so 7.9 elapsed minutes become 7.
                TrainingTime = (int)_watch.Elapsed.TotalMinutes;
                ShowContinueBtn = false;
                TopicText = Translation.topicText_waiting;
                ShowTopicText = false;
                UpdateTopicImage(Translation.image_institutional_investor);
                SetTextGreen = false;
                Task.Run(() => DisposeUnityRecoEngine());
                App.SliceAppApp.ECONFIG.E7 = Convert.ToString(TrainingProgress);
                // The three values are captured as strings before Task.Run, so the upload and E10
                // use the same snapshot even if the properties change afterwards.
                var newTrainTime = TrainingTime.ToString();
                var newTotalTries = TotalSecondTryCount.ToString();
                var newAverageConfidence = AverageConfidence.ToString();
                Task.Run(() => UpdateTrainingData(newTrainTime, newTotalTries, newAverageConfidence));
                // E10 holds train time, second-try count and confidence, in that order, joined by
                // the commaspace resource; for example "7", "3" and "88".
                App.SliceAppApp.ECONFIG.E10 = string.Join(Translation.commaspace, new[] { newTrainTime, newTotalTries, newAverageConfidence });
                App.SliceAppApp.ECONFIG.SaveESettings();
            }
        }

        /// <summary>
        /// Stops the start-button timer, begins timing and picks the first prompt. A fresh run
        /// (TrainingProgress 1) gets the greeting with the microphone image, and a resumed run gets
        /// the tuning prompt.
        /// </summary>
        private void StartReco()
        {
            _trainContinueTimer.Stop();
            _watch.Start();
            if (TrainingProgress == 1)
            {
                TopicText = Translation.test_valvozo_greeting;
                UpdateTopicImage(Translation.image_microphone);
            }
            else
            {
                TopicText = Translation.test_topic_tuning;
                UpdateTopicImage(Translation.image_go);
            }
            // TrainingText was just set through TopicText, so the prompt chosen above is the text
            // that is sent.
            StartListening(new SuccessCallback(OnRecoResultSuccess), TrainingText);
            ShowTrainStartBtn = false;
            ShowTopicText = true;
        }

        /// <summary>
        /// Acknowledges StartListening only; recognition outcomes reach OnRecoResultRecognized
        /// through the registered result callback.
        /// </summary>
        private static void OnRecoResultSuccess(bool success)
        {
            if (success)
            {
            }
            else
            {
            }
        }

        private void StopReco()
        {
            StopDictation();
        }

        /// <summary>
        /// On success the continue button appears, the text turns green and the repeat title hides.
        /// On failure the repeat title shows and the continue button is hidden.
        /// </summary>
        private void OnRecoResultRecognized(bool success)
        {
            if (success)
            {
                ShowContinueBtn = true;
                SetTextGreen = true;
                ShowRepeatTitle = false;
            }
            else
            {
                ShowRepeatTitle = true;
                ShowContinueBtn = false;
            }
        }

        private void CloseRecoLoop()
        {
            StopRecoLoop(OnStopRecoLoopSuccess);
        }

        /// <summary>
        /// Public because it is passed to native code as a callback. Success shows the completion
        /// button, starts the 6 s launch-button timer and sets LoopOff, so CloseApp skips a second
        /// stop.
        /// </summary>
        public void OnStopRecoLoopSuccess(bool success)
        {
            if (success)
            {
                ShowTrainCompleteBtn = true;
                _restartTimer.Start();
                LoopOff = true;
            }
            else
            {
            }
        }

        private void DisposeUnityRecoEngine()
        {
            DisposeRecoEngine(DisposeUnityRecoEngineCallback);
        }

        /// <summary>
        /// Sets EngineOff on success, so CloseApp does not dispose the native engine a second time.
        /// </summary>
        private void DisposeUnityRecoEngineCallback(bool success)
        {
            if (success)
            {
                EngineOff = true;
            }
            else
            {
            }
        }

        /// <summary>
        /// A read-modify-write of one XML object in S3. It downloads the object, appends one
        /// element for this run, re-serializes the document and uploads it under the same bucket
        /// and key. Every failure, including a non-OK status, ends in the catch block.
        /// </summary>
        public async Task UpdateTrainingData(string trainTime, string trainRepeats, string confScore)
        {
            try
            {
                var bucket = Translation.s3_bucket;
                var key = Translation.training_key;
                var uid = string.Empty;
                var uname = string.Empty;
                var uhash = string.Empty;
                var uversion = string.Empty;
                var uabspath = string.Empty;
                // The credentials come from the machine's AWS profile or environment; the program holds none.
                var amazonS3Client = new AmazonS3Client(RegionEndpoint.USEast1);
                XmlDocument xmlDoc;
                string xmlString;

                // The whole object is read into memory as a string before parsing.
                using (var responseWithData = await amazonS3Client.GetObjectAsync(bucket, key))
                {
                    using (var reader = new StreamReader(responseWithData.ResponseStream))
                    {
                        xmlString = reader.ReadToEnd();
                    }
                }

                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlString);

                // The element name and the attribute names come from resources. The uuid and
                // datetime attributes carry the TrainID and TrainDateTime set in the constructor.
                var neL = xmlDoc.CreateElement(Translation.setup_file);
                neL.SetAttribute(Translation.attr_uuid, TrainID);
                neL.SetAttribute(Translation.attr_datetime, TrainDateTime);
                neL.SetAttribute(Translation.attr_train_time, trainTime);
                neL.SetAttribute(Translation.attr_repeats, trainRepeats);
                neL.SetAttribute(Translation.attr_score, confScore);
                neL.SetAttribute(Translation.attr_uses_louder_voice, uid);
                neL.SetAttribute(Translation.attr_uses_background_noise, uname);
                neL.SetAttribute(Translation.attr_user_name, uhash);
                neL.SetAttribute(Translation.attr_setup_version, uversion);
                neL.SetAttribute(Translation.attr_mic_input_device, uabspath);
                // A document with no root element cannot take the new child, so it is turned into
                // an exception and reported like any other failure.
                if (xmlDoc.DocumentElement != null)
                {
                    xmlDoc.DocumentElement.AppendChild(neL);
                }
                else
                {
                    throw new Exception(Translation.doc_empty_message);
                }
                var results = new StringBuilder();
                using (var stringWriter = new StringWriter(results))
                {
                    // Indents with the tab resource and keeps each element's attributes on one
                    // line.
                    var settings = new XmlWriterSettings { Indent = true, IndentChars = Translation.tab, NewLineOnAttributes = false };

                    using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                    {
                        xmlDoc.WriteTo(xmlWriter);
                    }
                }

                // The serialized text is encoded as UTF-8 bytes for the upload.
                using (var newXmlString = new MemoryStream(Encoding.UTF8.GetBytes(results.ToString())))
                {
                    var putRequest = new PutObjectRequest
                    {
                        BucketName = bucket,
                        Key = key,
                        InputStream = newXmlString,
                        ContentType = Translation.page_type
                    };
                    var analyticsResponse = await amazonS3Client.PutObjectAsync(putRequest);
                    var response = analyticsResponse;

                    // Any status other than 200 OK becomes an exception, so it is reported in the
                    // same way as other failures.
                    if (response.HttpStatusCode != HttpStatusCode.OK)
                    {
                        throw new Exception(Translation.upload_error_message);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error dialog runs on its own STA thread, as WPF windows require. Join keeps
                // this background task waiting until the dialog returns.
                var t = new Thread(() => App.SliceAppApp.PRDE.GeneralError(ex.Message, Translation.trainingdata_error_send_response));
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                t.Join();
            }
        }

        /// <summary>
        /// Carries the input device's master volume scalar, from 0 to 1.
        /// </summary>
        public class VolumeEventArgs : EventArgs
        {
            public VolumeEventArgs(float volume)
            {
                Volume = volume;
            }

            public float Volume { get; private set; }
        }

        /// <summary>
        /// Builds a System.Speech recognizer for the app language with a fixed set of command
        /// phrases and starts continuous recognition on the default microphone.
        /// </summary>
        public void StartTuningEngine()
        {
            // Set up speech command recognition
            CultureInfo ci = new CultureInfo(App.SliceAppApp.ECONFIG.AppLang, false);
            _speechRecognitionEngine = new SpeechRecognitionEngine(ci);

            // Update the recognizer's configuration to use the new culture
            _speechRecognitionEngine.RequestRecognizerUpdate(ci);
            // Short end-silence timeouts (50 ms, or 250 ms when ambiguous) close a phrase soon
            // after speech stops. The zero initial-silence and babble timeouts turn those checks
            // off, and MaxAlternates 1 keeps only the best match.
            _speechRecognitionEngine.EndSilenceTimeout = TimeSpan.FromMilliseconds(50);
            _speechRecognitionEngine.EndSilenceTimeoutAmbiguous = TimeSpan.FromMilliseconds(250);
            _speechRecognitionEngine.InitialSilenceTimeout = TimeSpan.FromMilliseconds(0);
            _speechRecognitionEngine.BabbleTimeout = TimeSpan.FromMilliseconds(0);
            _speechRecognitionEngine.MaxAlternates = 1;

            // Create a choices object to hold the command strings
            Choices commandChoices = new Choices();
            commandChoices.Add(new[]
            {
                Translation.common_continue,
                Translation.common_launch,
                Translation.common_next,
                Translation.common_agree,
                Translation.common_ok,
                Translation.common_yes,
                Translation.common_good,
                Translation.valvozo_training_yes,
                Translation.valvozo_training_no,
                Translation.common_done,
                Translation.common_headmic,
                Translation.common_whatmic,
                Translation.common_tryagain,
                Translation.common_thanks,
                Translation.common_proceed,
                Translation.common_request,
                Translation.common_present,
                Translation.common_progress,
                Translation.common_continue_installation,
                Translation.common_letsgo,
                Translation.common_start,
                Translation.common_favorite

            });

            // Create a GrammarBuilder object for the recognizer to listen for commands
            var grammarBuilder = new GrammarBuilder();
            grammarBuilder.Culture = ci;
            grammarBuilder.Append(commandChoices);
            var grammar = new Grammar(grammarBuilder);
            // The grammar loads asynchronously, and recognition below starts without waiting for
            // it.
            _speechRecognitionEngine.LoadGrammarAsync(grammar);

            try
            {
                // SetInputToDefaultAudioDevice throws InvalidOperationException when there is no
                // usable capture device. The error is reported, and recognition is not started.
                _speechRecognitionEngine.SetInputToDefaultAudioDevice();
            }
            catch (InvalidOperationException)
            {
                App.SliceAppApp.PRDE.SetVolumeError();
                return;
            }

            // RecognizeMode.Multiple keeps recognizing until RecognizeAsyncStop is called in
            // StopTuningEngine.
            _speechRecognitionEngine.RecognizeAsync(RecognizeMode.Multiple);
            _speechRecognitionEngine.SpeechRecognized += _speechRecognitionEngine_SpeechRecognized;
            _speechRecognitionEngine.SpeechRecognitionRejected += _speechRecognitionEngine_SpeechRecognitionRejected;
            // Reached only after the input device has been set and recognition has started.
            IsListening = true;
        }

       

        private void _speechRecognitionEngine_SpeechRecognitionRejected(object sender, SpeechRecognitionRejectedEventArgs e)
        {
        }

        private void _speechRecognitionEngine_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
           
        }

        /// <summary>
        /// Stops recognition, unloads the grammars and disposes the engine. The null check covers
        /// reaching GotoTrainProcess without StartTuningEngine having run.
        /// </summary>
        public void StopTuningEngine()
        {
            if (_speechRecognitionEngine != null)
            {
                _speechRecognitionEngine.RecognizeAsyncStop();
                _speechRecognitionEngine.UnloadAllGrammars();
                _speechRecognitionEngine.Dispose();
            }
            IsListening = false;
        }
    }
}
