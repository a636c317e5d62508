/*
 * Drives the main hub screen of a WPF desktop app. It loads plugin entries from the models XML,
 * makes the first one active and sets the command engine to active or standby. On a one-shot timer
 * tick it then walks a license decision tree, which may query a key server and move to the
 * install, key or settings views. After a license path succeeds, a second timer samples the
 * default microphone's peak level, and when setting E9 is "1" the installed plugin files are
 * compared with an available-plugins list to choose between the manager and update buttons. State
 * is shared mainly through the static Constants class and its SettingsConfig, which many methods
 * change and persist with SaveESettings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using TorvoTra.ECORE;
using TorvoTra.Models;
using TorvoTra.Services;
using IWshRuntimeLibrary;
using NAudio.CoreAudioApi;
using SimpleWPF.Input;
using SimpleWPF.ViewModels;
using File = System.IO.File;

namespace TorvoTra.ViewModels
{
    public class DalteviaViewModel : NavigationViewModelBase

    {
        /// <summary>
        /// Fallbacks that the constructor copies into SettingsConfig when a setting still reads
        /// "notset": the exe path goes into E5, the version into E6, the check name into E4 and the
        /// secret into E8.
        /// </summary>
        private const string DefaultAppExePath = "\\TorvoTraApp\\TorvoTra.exe";
        private const string DefaultAppVersion = "app-3.2.1";
        private const string DefaultLicenseSecret = "YOUR_LICENSE_SECRET_KEY";
        private const string DefaultLicenseCheck = "slm_check";

        public ObservableCollection<GPDetail> GPDetails { get; set; }
        public ObservableCollection<GPDetail> InstalledPlugins { get; set; }
        public ObservableCollection<IPDetail> AvailablePlugins { get; set; }
        /// <summary>
        /// Scratch flag that GetInstalledPluginData resets and sets for each element carrying a
        /// GPName attribute; after the loop it holds the result for the last such element read.
        /// </summary>
        public bool FirstLoaded;
        /// <summary>
        /// Speech profile identifier, taken from LastSpeechProfile or newly generated in the
        /// constructor, and sent as the cData attribute by UpdateDalteviaUserData.
        /// </summary>
        public string TrainID;
        /// <summary>
        /// UTC time of construction formatted as "h:mm:ss tt", for example 3:07:09 PM; it carries
        /// no date.
        /// </summary>
        public string TrainDateTime;
        /// <summary>
        /// Polls the microphone level. Only the license paths start it, and it is stopped before
        /// leaving for settings or closing.
        /// </summary>
        private DispatcherTimer dtClockTime;
        /// <summary>
        /// One-shot startup timer: its handler stops it on the first tick, so the license check
        /// runs once per view model.
        /// </summary>
        private DispatcherTimer dtLicCheckTimer;

        public ICommand RefreshControlersCommand { get; private set; }
        public ICommand LaunchDocsCommand { get; private set; }
        public ICommand LoadInitialSetupCommand { get; private set; }
        public ICommand EnterKeyCommand { get; private set; }
        public ICommand PurchaseCommand { get; private set; }
        public ICommand StandbyBtnCommand { get; private set; }
        public ICommand ActivateBtnCommand { get; private set; }
        public ICommand CloseAppCommand { get; private set; }
        public ICommand HideMainWindowCommand { get; private set; }
        public ICommand ShowMainWindowCommand { get; private set; }
        public ICommand OpenInfoCommand { get; private set; }
        public IAsyncCommand LoadPluginCommand { get; private set; }
        public IAsyncCommand LoadPluginDesignerCommand { get; private set; }
        public IAsyncCommand LoadPluginManagerCommand { get; private set; }
        public ICommand OpenSettingsCommand { get; private set; }

        private int _volumeBarValue;
        private int trialDaysRemaining;
        private GPDetail _activePlugin;
        private bool showManagerButton;
        private bool showManagerUpdate;
        private bool showTrialOverlay;
        private bool showODDStatus;
        private bool isUnLocked;
        private bool showMainContent;
        private bool hideMainContent;
        private bool showNavtoDaltevia;
        private bool showLastCmd;
        
        /// <summary>
        /// Microphone peak as a whole percent from 0 to 100, written by dtClockTime_Tick.
        /// </summary>
        public int VolumeBarLevel { get => _volumeBarValue;
            set => OnPropertyChanged(ref _volumeBarValue, value); }

        /// <summary>
        /// Set from Constants.TrialDaysLeft, or from the server's expiry date in SetUpLicKey.
        /// </summary>
        public int RemaininTrialDays { get => trialDaysRemaining;
            set => OnPropertyChanged(ref trialDaysRemaining, value); }

        /// <summary>
        /// The setter raises the change first and then reads the new value back, so assigning null
        /// throws. Unless Constants.FirstRunRefreshControlBoard is set, it reloads the command
        /// engine for the plugin name and then overwrites fields of this same GPDetail object. An
        /// instance taken from GPDetails is therefore changed in place.
        /// </summary>
        public GPDetail EActivePlugin
        {
            get => _activePlugin;
            set
            {
                OnPropertyChanged(ref _activePlugin, value);
                Constants.ActivePluginKeyPair = EActivePlugin.GPName;

                //Update commands after changing plugins
                if (!Constants.FirstRunRefreshControlBoard)
                {
                    // This reload must come before the copies below, because they read the values
                    // it leaves in GamePlugin and CmdEng.
                    Constants.CmdEng.ReadAllXMLandGetFirstLoaded(EActivePlugin.GPName);
                    EActivePlugin.GPName = GamePlugin.CurrentActivePlugin;
                    EActivePlugin.GPIcon = GamePlugin.CurrentActivePluginIcon;
                    EActivePlugin.ModeName = GamePlugin.CurrentActiveMode;
                    EActivePlugin.ModeType = Constants.CmdEng.ActiveModeType;
                    EActivePlugin.FirstLoaded = Constants.CmdEng.ActiveFirstLoaded;
                }
            }
        }

        /// <summary>
        /// ShowManagerButton and ShowManagerUpdateButton act as opposites: the constructor starts
        /// with the plain button, and CheckForUpdates swaps them when an installed plugin's version
        /// differs.
        /// </summary>
        public bool ShowManagerButton
        {
            get => showManagerButton;
            set => OnPropertyChanged(ref showManagerButton, value);
        }

        public bool ShowManagerUpdateButton
        {
            get => showManagerUpdate;
            set => OnPropertyChanged(ref showManagerUpdate, value);
        }

        public bool ShowTrialOverlay
        {
            get => showTrialOverlay;
            set => OnPropertyChanged(ref showTrialOverlay, value);
        }

        public bool ShowODDStatus
        {
            get => showODDStatus;
            set => OnPropertyChanged(ref showODDStatus, value);
        }

        public bool IsUnLocked
        {
            get => isUnLocked;
            set => OnPropertyChanged(ref isUnLocked, value);
        }

        /// <summary>
        /// ShowMainContent and HideMainContent are set as a pair of opposites wherever they change,
        /// mirroring SettingsConfig.DalteviaExpanded.
        /// </summary>
        public bool ShowMainContent
        {
            get => showMainContent;
            set => OnPropertyChanged(ref showMainContent, value);
        }

        public bool HideMainContent
        {
            get => hideMainContent;
            set => OnPropertyChanged(ref hideMainContent, value);
        }

        public bool ShowNavtoDaltevia
        {
            get => showNavtoDaltevia;
            set => OnPropertyChanged(ref showNavtoDaltevia, value);
        }
        
        /// <summary>
        /// Reads and writes the models XML. The constructor fills it before GPDetails is built, and
        /// LoadPluginDesigner and CloseApp save new mode entries through it.
        /// </summary>
        public DataService data = new DataService();
        

        public bool ShowLastCmd
        {
            get => showLastCmd;
            set => OnPropertyChanged(ref showLastCmd, value);
        }
        /// <summary>
        /// Order matters here: GPDetails must be loaded before its first entry is made active, and
        /// that step throws if the models file yields no entries. The license timer is started
        /// partway through, but a DispatcherTimer ticks on the dispatcher running this constructor.
        /// Its first tick therefore comes after the constructor returns, by which point dtClockTime
        /// and TrainID are already assigned.
        /// </summary>
        public DalteviaViewModel()
        {
            //Load Daltevia
            ShowManagerUpdateButton = false;
            ShowManagerButton = true;
            InstalledPlugins = new ObservableCollection<GPDetail>();
            AvailablePlugins = new ObservableCollection<IPDetail>();
            
            // The overlay reflects the stored status only; the license tick may change it once the
            // server answers.
            if (Constants.SettingsConfig.LicenseStatus == Constants.LicTRIAL)
            {
                ShowTrialOverlay = true;
            }
            else
            {
                ShowTrialOverlay = false;
            }

            dtLicCheckTimer = new DispatcherTimer {Interval = TimeSpan.FromMilliseconds(100)};
            dtLicCheckTimer.Tick += dtLicCheckTimer_Tick;

            GPDetails = new ObservableCollection<GPDetail>();

            if (Constants.SettingsConfig.DalteviaExpanded)
            {
                HideMainContent = false;
                ShowMainContent = true;
            }
            else
            {
                ShowMainContent = false;
                HideMainContent = true;
            }

            if (Constants.SettingsConfig.ShowLastSpknCmd)
            {
                ShowLastCmd = true;
            }
            else
            {
                ShowLastCmd = false;
            }

            if (Constants.SettingsConfig.ODDActive)
            {
                ShowODDStatus = true;
            }
            else
            {
                ShowODDStatus = false;
            }

            //Bind commands
            RefreshControlersCommand = new RelayCommand(Refresh);
            LaunchDocsCommand = new RelayCommand(LaunchDocs);
            LoadInitialSetupCommand = new RelayCommand(LoadinitialSetup);
            PurchaseCommand = new RelayCommand(PurchaseDaltevia);
            EnterKeyCommand = new RelayCommand(OnEnterKeyClick);
            StandbyBtnCommand = new RelayCommand(StandbyMode);
            ActivateBtnCommand = new RelayCommand(ActiveMode);
            ShowMainWindowCommand = new RelayCommand(ShowMainWindow);
            HideMainWindowCommand = new RelayCommand(HideMainWindow);
            OpenSettingsCommand = new RelayCommand(OpenSettings);
            CloseAppCommand = new RelayCommand(CloseApp);
            OpenInfoCommand = new RelayCommand(OpenInfoPanel);
            LoadPluginManagerCommand = new AsyncCommand(async _ => await LoadPluginManager());
            LoadPluginDesignerCommand = new AsyncCommand(async _ => await LoadPluginDesigner());
            LoadPluginCommand = new AsyncCommand(async _ => await LoadPlugin());

            //Populate the xml service
            data.LoadDaXML(Constants.GetModelsDataPath());
            // GetGPDetails yields the entries read from the models file, and LoadGPDetails swaps
            // in a new collection built from them.
            LoadGPDetails(data.GetGPDetails());

            //Then Default Active and show the widget
            EActivePlugin = GPDetails.ElementAt(0);

            // The path is InstalledPluginsPath/GPName/ModeType/ModeName plus ".exe"; plugin A with
            // type T and mode M gives ...\A\T\M.exe. The setter above may already have rewritten
            // those fields from the engine.
            var daPath2 = Path.Combine(Constants.InstalledPluginsPath, EActivePlugin.GPName, EActivePlugin.ModeType,EActivePlugin.ModeName);
            daPath2 += ".exe";

            // The same path becomes the engine's target and LastActiveMode, and the SaveESettings
            // call further down persists it.
            Constants.DaAppHTTC = daPath2;
            Constants.SettingsConfig.LastActiveMode = daPath2;

            dtLicCheckTimer.Start();

            //  then Load the command engine and deal with setup
            if (Constants.ActiveCommandMode)
            {
                // Only the visual state is set at startup; unlike ActiveMode and StandbyMode, no
                // sound is played.
                LoadActiveMode();
            }
            else
            {
                LoadStandbyMode();
            }

            //Set Locks 
            IsUnLocked = true;

            //Set buttons if available
            DalteviaMain.Engine.RefreshSettings();
            DalteviaMain.Engine.SetHTTCLabel();

            // The running assembly's file version is compared with the stored one. On a change the
            // shortcuts are rewritten once, and the new version is kept and persisted by
            // SaveESettings below.
            var assemblyVersion1 = Assembly.GetExecutingAssembly();
            var v1 = FileVersionInfo.GetVersionInfo(assemblyVersion1.Location);
            var dalteviaVersion2 = v1.FileVersion;

            if (Constants.SettingsConfig.DalteviaVersion != dalteviaVersion2)
            {
                UpdateLinks(Constants.PluginManager);
                Constants.SettingsConfig.DalteviaVersion = dalteviaVersion2;
            }
            

            //Carryover user settings
            if (Constants.SettingsConfig.E8 == "notset")
            {
                // E1, E2 and E8 are filled together but keyed only on E8, so E1 and E2 stay
                // untouched when E8 already has a value.
                Constants.SettingsConfig.E1 = "en-US";
                Constants.SettingsConfig.E2 = "v095";
                Constants.SettingsConfig.E8 = DefaultLicenseSecret;
            }

            if (Constants.SettingsConfig.E4 == "notset")
            {
                Constants.SettingsConfig.E4 = DefaultLicenseCheck;
            }

            if (Constants.SettingsConfig.E5 == "notset")
            {
                Constants.SettingsConfig.E5 = DefaultAppExePath;
            }

            if (Constants.SettingsConfig.E6 == "notset")
            {
                Constants.SettingsConfig.E6 = DefaultAppVersion;
            }

            // This one save persists every value changed above, including DalteviaVersion and
            // LastActiveMode.
            Constants.SettingsConfig.SaveESettings();

            // The 1 ms interval makes the level poll about as often as the dispatcher can run it;
            // the timer is not started here but by the license paths.
            dtClockTime = new DispatcherTimer {Interval = TimeSpan.FromMilliseconds(1)};
            dtClockTime.Tick += dtClockTime_Tick;

            //check if this is null like the build bug
            if (Constants.SettingsConfig.LastSpeechProfile == string.Empty)
            {
                // An empty profile gets a new GUID, saved at once, so later runs reuse the same
                // TrainID.
                Guid daTrainingID = Guid.NewGuid();
                Constants.SettingsConfig.LastSpeechProfile = daTrainingID.ToString();
                Constants.SettingsConfig.SaveESettings();
                TrainID = daTrainingID.ToString();
            }
            else
            {
                TrainID = Constants.SettingsConfig.LastSpeechProfile;
            }

            TrainDateTime = DateTime.UtcNow.ToString("h:mm:ss tt");
        }
        
        /// <summary>
        /// Stops itself first so the check runs once. When no update check is recorded, the upload
        /// runs on a thread-pool task that is not awaited, and its errors are reported inside
        /// UpdateDalteviaUserData. Then it hands off to the parameterless overload.
        /// </summary>
        private void dtLicCheckTimer_Tick(object sender, EventArgs e)
        {
            dtLicCheckTimer.Stop();

            //first thing update if app version updated
            if (!Constants.SettingsConfig.LastUpdateCheck)
            {
                Task.Run(() => UpdateDalteviaUserData(TrainID, TrainDateTime));
            }

            this.dtLicCheckTimer_Tick();
        }

        /*
         * Major widget Hub Startup procedure handles license authentication
         *
         */
        private void dtLicCheckTimer_Tick()
        {
            // First match wins. No license key goes to InstallViewModel, and setup not done calls
            // Constants.ReloadModelsEmail. KeyNumber "0", which SetUpLicKey writes when the key is
            // registered to another domain, goes to LPViewModel. A known connection queries the
            // site and starts the level timer without the key server. Otherwise SetUpLicKey asks
            // the server.
            if (Constants.SettingsConfig.LicKey != string.Empty)
            {
                if (Constants.SettingsConfig.SetDone)
                {
                    if (Constants.SettingsConfig.KeyNumber == "0")
                    {
                        Constants.AllowInternetConnection = true;
                        Navigate(new LPViewModel());
                    }
                    else if (Constants.ConnectionAvailable)
                    {
                        Constants.QueryServerDalteviaSite();
                        dtClockTime.Start();

                        if (Constants.SettingsConfig.LicenseStatus == Constants.LicTRIAL)
                        {
                            ShowTrialOverlay = true;
                            RemaininTrialDays = Constants.TrialDaysLeft;
                        }
                        else
                        {
                            ShowTrialOverlay = false;
                        }
                    }
                    else
                    {
                        SetUpLicKey();
                    }
                }
                else
                {
                    Constants.ReloadModelsEmail();
                }
            }
            else
            {
                Navigate(new InstallViewModel());
            }
        }

        /// <summary>
        /// Builds a query from the key-name constants plus the API key, key number and license key,
        /// sends it as a GET to EKCURL and reads the JSON reply into RootObject. Any exception from
        /// the network, the JSON, the date parsing, or a null status or product_ref reached by a
        /// branch test ends in WebsiteError.
        /// </summary>
        private void SetUpLicKey()
        {
            try
            {
                //Write URL Create the URL
                var mainURL = Constants.EKCURL;
                var eaKey = Constants.APIKey;
                var dalteviaIDKeyNumber = Constants.SettingsConfig.KeyNumber;
                var dalteviaKey = Constants.SettingsConfig.LicKey;

                var encoding = new ASCIIEncoding();

                // No separators are added between the parts, so the Constants values must carry
                // their own delimiters. The string is appended to mainURL as is, with no escaping.
                var postField = Constants.KeyAPI + eaKey +
                                Constants.KeyNumber + dalteviaIDKeyNumber +
                                Constants.KeyKey + dalteviaKey;
                var postByte = encoding.GetBytes(postField);

                // Connect to server and obtain result
                var httpRequest = WebRequest.Create(
                    mainURL + postField);
                httpRequest.ContentType = Constants.EmNetCmdEngUserAgent;
                var httpresponse = (HttpWebResponse) httpRequest.GetResponse();

                string strOriginalString;
                using (var reader = new StreamReader(httpresponse.GetResponseStream()))
                {
                    strOriginalString = reader.ReadToEnd();
                    reader.Close();
                }

                var results = Newtonsoft.Json.JsonConvert.DeserializeObject<RootObject>(strOriginalString);

                var truthy = results.result;
                var message = results.message;
                var status = results.status;
                var product_ref = results.product_ref;
                // A reply with no registered domains stops here with a support message; only the
                // first domain is compared below.
                if (results.registered_domains is null || !results.registered_domains.Any())
                {
                    Constants.ErrorHandler.LicenseRegError(Constants.PleaseContactSupport);
                    return;
                }

                var regedDomas = results.registered_domains[0].registered_domain;

                // Whole days from today to the expiry date: an expiry ten days ahead gives 10, and
                // a past date gives a negative count. A string that cannot be parsed throws and is
                // caught below.
                var expireDateString = Convert.ToDateTime(results.date_expiry);
                var todaysDate = DateTime.Today;
                var daysRemaining = (expireDateString - todaysDate).Days;

                // Branches are tested in order, comparing status, whether the first registered
                // domain equals Constants.AppPath, and product_ref. An OK reply for another domain
                // stores KeyNumber "0", which later sends the startup tick straight to LPViewModel
                // without asking the server.
                if (status.Equals(Constants.OkSend) && regedDomas != Constants.AppPath)
                {
                    Constants.SettingsConfig.KeyNumber = "0";
                    Constants.SettingsConfig.SaveESettings();
                    Constants.AllowInternetConnection = true;
                    Navigate(new LPViewModel());
                }
                else if (status.Equals(Constants.OkSend) && regedDomas == Constants.AppPath &&
                         product_ref.Equals(Constants.DALTEVIA))
                {
                    //Live Query with server and get last information and finish startup 
                    Constants.ConnectionAvailable = true;
                    // For the DALTEVIA product on this domain, the license is recorded as trial,
                    // and the days left come from the reply's expiry date.
                    Constants.QueryServerDalteviaSite();
                    dtClockTime.Start();

                    if (Constants.SettingsConfig.E9 == "1")
                    {
                        // GetInstalledPluginData finishes before DownloadManagerBK starts, so
                        // InstalledPlugins is filled by the time CheckForUpdates compares it. The
                        // returned task is not awaited, and DownloadManagerBK reports its own
                        // errors.
                        GetInstalledPluginData();
                        DownloadManagerBK();
                    }

                    Constants.SettingsConfig.LicenseStatus = Constants.LicTRIAL;
                    Constants.SettingsConfig.SaveESettings();
                    Constants.TrialDaysLeft = daysRemaining;
                    RemaininTrialDays = daysRemaining;
                    ShowTrialOverlay = true;
                }
                else if (status.Equals(Constants.RegSuc) && regedDomas == Constants.AppPath &&
                         product_ref.Equals(Constants.DALTEVIA))
                {
                    // A successful registration of the DALTEVIA product stores the modified-trial
                    // status and continues on LPViewModel.
                    Constants.SettingsConfig.LicenseStatus = Constants.LicModTRIAL;
                    Constants.SettingsConfig.SaveESettings();
                    Constants.ConnectionAvailable = true;
                    Navigate(new LPViewModel());
                }
                else if (status.Equals(Constants.OkSend) && regedDomas == Constants.AppPath &&
                         product_ref.Equals(Constants.LFLTSILVER))
                {
                    //Live Query with server and get last information and finish startup 
                    Constants.ConnectionAvailable = true;
                    // Same as the trial branch, but it records SILVER and hides the overlay
                    // instead of showing days left.
                    Constants.QueryServerDalteviaSite();
                    dtClockTime.Start();

                    if (Constants.SettingsConfig.E9 == "1")
                    {
                        GetInstalledPluginData();
                        DownloadManagerBK();
                    }

                    ShowTrialOverlay = false;
                    Constants.SettingsConfig.LicenseStatus = Constants.LicSILVER;
                    Constants.SettingsConfig.SaveESettings();
                }
                else if (status.Equals(Constants.OkSend) && regedDomas == Constants.AppPath &&
                         product_ref.Equals(Constants.LFLTBRONZE))
                {
                    //Live Query with server and get last information and finish startup 
                    Constants.ConnectionAvailable = true;
                    // BRONZE follows the SILVER path with its own status value.
                    Constants.QueryServerDalteviaSite();
                    dtClockTime.Start();

                    if (Constants.SettingsConfig.E9 == "1")
                    {
                        GetInstalledPluginData();
                        DownloadManagerBK();
                    }

                    ShowTrialOverlay = false;
                    Constants.SettingsConfig.LicenseStatus = Constants.LicBRONZE;
                    Constants.SettingsConfig.SaveESettings();
                }
                else if (status.Equals(Constants.RegFail) && regedDomas != Constants.AppPath)
                {
                    //disallow login and move to create key page
                    Navigate(new LPViewModel());
                }
                else if (status.Equals(Constants.RegFail) && regedDomas == Constants.AppPath)
                {
                    // A failed registration on this domain only reports that the key is already
                    // registered and leaves the view where it is.
                    Constants.ErrorHandler.LicenseRegError(Constants.LicenseAlreadyRegistered);
                }
                else if (status.Equals(Constants.RegSuc) && regedDomas == Constants.AppPath &&
                         product_ref.Equals(Constants.LFLTSILVER))
                {
                    // SILVER and BRONZE registrations set Constants.IsSilver to match before
                    // moving on to LPViewModel.
                    Constants.IsSilver = true;
                    Constants.SettingsConfig.LicenseStatus = Constants.LicModSILVER;
                    Constants.SettingsConfig.SaveESettings();
                    Navigate(new LPViewModel());
                }
                else if (status.Equals(Constants.RegSuc) && regedDomas == Constants.AppPath &&
                         product_ref.Equals(Constants.LFLTBRONZE))
                {
                    Constants.IsSilver = false;
                    Constants.SettingsConfig.LicenseStatus = Constants.LicModBRONZE;
                    Constants.SettingsConfig.SaveESettings();
                    Navigate(new LPViewModel());
                }
                else if (status.Equals(Constants.NOK))
                {
                    // NOK closes the application after marking the main window as closed.
                    ShowTrialOverlay = false;
                    Constants.MainWindowClosed = true;
                    Constants.CloseApp();
                }
                else
                {
                    // Any other combination, including an unknown status or product, is reported
                    // as a web problem.
                    Constants.ErrorHandler.LicenseRegError(Constants.WebProblemStopCode);
                }
            }
            catch (Exception error)
            {
                Constants.ErrorHandler.WebsiteError(error.Message);
            }
        }

        private void Refresh()
        {
            Constants.ReadAllXMLAndGetFirstLoaded();
        }

        /// <summary>
        /// HideMainWindow and ShowMainWindow flip the paired flags and persist DalteviaExpanded,
        /// which the constructor reads on the next start.
        /// </summary>
        private void HideMainWindow()
        {
            ShowMainContent = false;
            HideMainContent = true;
            Constants.SettingsConfig.DalteviaExpanded = false;
            Constants.SettingsConfig.SaveESettings();
        }

        private void ShowMainWindow()
        {
            ShowMainContent = true;
            HideMainContent = false;
            Constants.SettingsConfig.DalteviaExpanded = true;
            Constants.SettingsConfig.SaveESettings();
        }
        
        /// <summary>
        /// Replaces the collection with a new instance built from the given entries; the
        /// constructor calls it before choosing the active plugin.
        /// </summary>
        public void LoadGPDetails(IEnumerable<GPDetail> gpdetails)
        {
            GPDetails = new ObservableCollection<GPDetail>(gpdetails);
            OnPropertyChanged("GPDetailName");
        }

        /// <summary>
        /// LaunchDocs and OpenSettings both stop the level timer and go to SettingsViewModel. This
        /// one allows internet access, while OpenSettings forbids it and saves settings first.
        /// </summary>
        private void LaunchDocs()
        {
            Constants.AllowInternetConnection = true;
            Constants.ListenForClick();
            dtClockTime.Stop();
            Navigate(new SettingsViewModel());
        }

        /// <summary>
        /// Clearing ConnectionAvailable means a later license tick goes through SetUpLicKey instead
        /// of the cached-connection branch.
        /// </summary>
        private void PurchaseDaltevia()
        {
            Constants.LaunchPurchaseWebPage();
            Constants.ConnectionAvailable = false;
            Navigate(new LPViewModel());
        }

        /// <summary>
        /// Same hand-off to LPViewModel as after a purchase, without opening the web page.
        /// </summary>
        private void OnEnterKeyClick()
        {
            Constants.ConnectionAvailable = false;
            Navigate(new LPViewModel());
        }

        /// <summary>
        /// ActiveMode and StandbyMode set the engine's shared static state and border colour, then
        /// play the matching sound. A missing file or a playback error is reported and leaves the
        /// mode changed.
        /// </summary>
        public void ActiveMode()
        {
            CmdEngine.Standby = false;
            CmdEngine.ShowActivePic = true;
            CmdEngine.ShowStbyPic = false;
            CmdEngine.EBorder = new SolidColorBrush(Color.FromRgb(0x55, 0x8E, 0xD5));

            if (File.Exists(Constants.SettingsConfig.RdyCmdMp3))
            {
                try
                {
                    AudioPlaybackEngine.Instance.PlaySound(Constants.SettingsConfig.RdyCmdMp3);
                }
                catch (Exception)
                {
                    Constants.ErrorHandler.Mp3PlaybackError();
                }
            }
            else
            {
                Constants.ErrorHandler.CantFindMp3Error(Constants.SettingsConfig.RdyCmdMp3);
            }
        }

        public void StandbyMode()
        {
            CmdEngine.Standby = true;
            CmdEngine.ShowActivePic = false;
            CmdEngine.ShowStbyPic = true;
            CmdEngine.EBorder = new SolidColorBrush(Color.FromRgb(0x4C, 0x4D, 0x4E));

            OnPropertyChanged("CmdEng.Standby");

            if (File.Exists(Constants.SettingsConfig.StbyCmdMp3))
            {
                try
                {
                    AudioPlaybackEngine.Instance.PlaySound(Constants.SettingsConfig.StbyCmdMp3);
                }
                catch (Exception)
                {
                    Constants.ErrorHandler.Mp3PlaybackError();
                }
            }
            else
            {
                Constants.ErrorHandler.CantFindMp3Error(Constants.SettingsConfig.StbyCmdMp3);
            }
        }

        /// <summary>
        /// Startup variants of ActiveMode and StandbyMode: the same state and colours, with no
        /// sound and no error reporting.
        /// </summary>
        public void LoadActiveMode()
        {
            CmdEngine.Standby = false;
            CmdEngine.ShowActivePic = true;
            CmdEngine.ShowStbyPic = false;
            CmdEngine.EBorder = new SolidColorBrush(Color.FromRgb(0x55, 0x8E, 0xD5));
        }

        public void LoadStandbyMode()
        {
            CmdEngine.Standby = true;
            CmdEngine.ShowActivePic = false;
            CmdEngine.ShowStbyPic = true;
            CmdEngine.EBorder = new SolidColorBrush(Color.FromRgb(0x4C, 0x4D, 0x4E));

            OnPropertyChanged("CmdEng.Standby");
        }

        /// <summary>
        /// Scans every running process and reports and kills each one whose name matches either
        /// entry. It returns true if any matched, and the callers then abandon their action, so the
        /// user must run the command again.
        /// </summary>
        private bool CheckOtherLoadedApps()
        {
            var toLoad = false;

            var daProcessList = Process.GetProcesses();
            foreach (var p in daProcessList)
            {
                if (p.ProcessName == "TorvoTra.exe")
                {
                    Constants.ErrorHandler.AlreadyLoadedError(Constants.EnvAppClose, Constants.EnvAppActive, Constants.ActiveCmdEngCheck);
                    p.Kill();
                    toLoad = true;
                }

                if (p.ProcessName == "Daltevia Active.exe")
                {
                    Constants.ErrorHandler.AlreadyLoadedError(Constants.EnvAppClose, Constants.EnvAppActive, Constants.DalteviaActiveProcessConst);
                    p.Kill();
                    toLoad = true;
                }
            }

            if (toLoad)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The launch commands share one pattern: register a click, end conflicting processes and
        /// stop if any were found, wait briefly, then act.
        /// </summary>
        private async Task LoadPluginManager()
        {
            Constants.ListenForClick();
            if (CheckOtherLoadedApps())
            {
                return;
            }

            await Task.Delay(20);
            Constants.LoadPlugin();
        }

        /// <summary>
        /// Builds an entry from the engine's current plugin, mode and first-loaded state and
        /// assigns it as active, which runs the setter and may reload the engine. It then saves the
        /// entry as a new mode in the models file.
        /// </summary>
        private async Task LoadPluginDesigner()
        {
            Constants.ListenForClick();
            if (CheckOtherLoadedApps())
            {
                return;
            }

            EActivePlugin = new GPDetail(GamePlugin.CurrentActivePlugin, GamePlugin.CurrentActivePluginIcon,
                GamePlugin.CurrentActiveMode, Constants.CmdEng.ActiveModeType, string.Empty,
                Constants.CmdEng.ActiveFirstLoaded, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            data.SaveNewModeXml(EActivePlugin, Constants.GetModelsDataPath());
            await Task.Delay(20);
            Constants.SafeToSendEmail();
        }

        private async Task LoadPlugin()
        {
            Constants.ListenForClick();
            if (CheckOtherLoadedApps())
            {
                return;
            }

            await Task.Delay(10);
            Navigate(new LoadPluginViewModel());
        }

        private void OpenInfoPanel()
        {
            Navigate(new InfoViewModel());
        }

        private void OpenSettings()
        {
            Constants.ListenForClick();
            Constants.AllowInternetConnection = false;
            Constants.SettingsConfig.SaveESettings();
            dtClockTime.Stop();
            Navigate(new SettingsViewModel());
        }

        private void LoadinitialSetup()
        {
            Constants.ListenForClick();
            Constants.ReloadModelsEmail();
        }

        /// <summary>
        /// Stops polling, marks the window closed, empties GPDetails, and writes a fallback
        /// Daltevia entry to the models file before Constants.CloseApp. Assigning that entry still
        /// runs the EActivePlugin setter.
        /// </summary>
        private void CloseApp()
        {
            dtClockTime.Stop();
            Constants.MainWindowClosed = true;
            Constants.SettingsConfig.LastScreenType = Constants.LastST1;
            GPDetails.Clear();
            EActivePlugin = new GPDetail(Constants.Daltevia, Constants.DalteviaIcon, Constants.Daltevia,
                Constants.NotApplicable, string.Empty, true, string.Empty, string.Empty,
                Constants.ActiveCmdEngCheckTits, Constants.CheckCall, Constants.MsgEMoad,
                Constants.ReadyCommands, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            data.SaveNewModeXml(EActivePlugin, Constants.GetModelsDataPath());

            Constants.CloseApp();
        }

        /// <summary>
        /// Reads every .xml under the plugins folder and its subfolders, and handles each start
        /// element with a GPName attribute. Only elements whose FirstLoaded is "True" are appended,
        /// and InstalledPlugins is not cleared first. A missing FirstLoaded or GPIcon attribute
        /// throws, which is reported for that file before the loop moves on to the next one.
        /// </summary>
        public void GetInstalledPluginData()
        {
            // The mode files under the plugins folder: each plugin's first-loaded GPDetails entry
            // names it and its version, as the plugin manager lists them.
            var files = System.IO.Directory.EnumerateFiles(Constants.InstalledPluginsPath, "*.xml", SearchOption.AllDirectories);

            foreach (var file in files)
            {
                XmlReader reader = null;
                try
                {
                    // Create the XmlReader object.
                    var settings = new XmlReaderSettings();
                    settings.IgnoreWhitespace = true;
                    settings.IgnoreComments = true;
                    settings.CloseInput = true;

                    reader = XmlReader.Create(file, settings);

                    while (reader.Read())
                    {
                        if (reader.IsStartElement())
                        {
                            if (reader.MoveToAttribute("GPName"))
                            {
                                var pName = reader.GetAttribute("GPName");
                                // The icon is resolved against the plugins folder; Path.Combine
                                // returns the attribute unchanged if it is already rooted.
                                var pIcon = Path.Combine(Constants.InstalledPluginsPath, reader.GetAttribute("GPIcon"));
                                var pMode = reader.GetAttribute("ModeName");
                                var pType = reader.GetAttribute("ModeType");
                                var pLinkedTo = reader.GetAttribute("LinkedTo");
                                var pVideo = reader.GetAttribute("GPVideo");
                                var pDip = reader.GetAttribute("DIP");
                                var pEid = reader.GetAttribute("EID");
                                var pEp3 = reader.GetAttribute("Ep3");
                                var pEp5 = reader.GetAttribute("Ep5");
                                var pSetup = reader.GetAttribute("PluginSetup");
                                var pEp1 = reader.GetAttribute("Ep1");
                                var pEp2 = reader.GetAttribute("Ep2");
                                var pVersion = reader.GetAttribute("PluginVersion");
                                var pEp4 = reader.GetAttribute("Ep4");
                                var pDescription = reader.GetAttribute("PluginDescription");
                                FirstLoaded = false;

                                // The comparison is case-sensitive against "True", so a value of
                                // "true" leaves the entry out.
                                if (reader.GetAttribute("FirstLoaded").Equals(bool.TrueString))
                                {
                                    FirstLoaded = true;
                                    InstalledPlugins.Add(new GPDetail(pName, pIcon, pMode, pType, pLinkedTo, FirstLoaded,
                                        pVideo, pDip, pEid, pVersion, pDescription, pSetup, pEp1, pEp2,
                                        pEp3, pEp4, pEp5));
                                }
                            }
                        }
                    }
                }
                catch (Exception fail)
                {
                    Constants.ErrorHandler.IOError(fail.Message, file);
                }
                finally
                {
                    reader?.Dispose();
                }
            }
        }

        /// <summary>
        /// Clears AvailablePlugins, then reads the available-plugins XML asynchronously and adds
        /// one entry per plugin element; absent attributes come back as null. CheckForUpdates runs
        /// only after the whole list is read. Any failure reports UpdateFailedError and skips the
        /// comparison, leaving whatever entries were added so far.
        /// </summary>
        private async Task DownloadManagerBK()
        {
            AvailablePlugins.Clear();

            try
            {
                var pluginListPath = Constants.GetAvailablePluginsPath();

                // Create the XmlReader object.
                var settings = new XmlReaderSettings();
                // Async must be set, or ReadAsync on this reader throws.
                settings.Async = true;

                using (var reader = XmlReader.Create(pluginListPath, settings))
                {
                    while (await reader.ReadAsync())
                    {
                        if (reader.IsStartElement())
                        {
                            var elementName = reader.Name;
                            if (elementName == "plugin")
                            {
                                var pName = reader["name"];
                                var pVersion = reader["version"];
                                var pIcon = reader["icon"];
                                var pDescription = reader["description"];
                                var pAuthor = reader["author"];
                                var pUrl = reader["url"];
                                var pCpu = reader["CPU"];
                                var pGpu = reader["GPU"];
                                var pOs = reader["OS"];
                                var pPn = reader["PN"];
                                var pRam = reader["RAM"];

                                AvailablePlugins.Add(new IPDetail(pName, pAuthor, pVersion, pUrl, pIcon,
                                    pDescription, pCpu, pGpu, pOs, pPn, pRam));
                            }
                        }
                    }

                    reader.Close();
                }

                CheckForUpdates();
            }
            catch (Exception)
            {
                Constants.ErrorHandler.UpdateFailedError();
            }
        }

        /// <summary>
        /// Compares every installed entry with every available one by name, and any version
        /// difference, older or newer, shows the update button. An installed 1.2 against an
        /// available 1.3 or 1.1 both switch it, and nothing here switches it back.
        /// </summary>
        private void CheckForUpdates()
        {
            foreach (var x in InstalledPlugins)
            {
                foreach (var y in AvailablePlugins)
                {
                    if (y.GPName == x.GPName)
                    {
                        if (y.PluginVersion != x.PluginVersion)
                        {
                            ShowManagerUpdateButton = true;
                            ShowManagerButton = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes two shortcuts with the same settings, one on the desktop and one in the user's
        /// Start menu. Path.Combine with a single argument returns it unchanged, so each path is a
        /// plain concatenation of the local application data folder and the Constants parts, which
        /// must carry their own separators. The description is set twice, and the second value is
        /// the one saved.
        /// </summary>
        public void UpdateLinks(string daStartInPath)
        {
            var desktopLocation = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            var localStartMenulocation = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
            var profileDistributionPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            var shell = (WshShell) Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));

            dynamic t = shell.SpecialFolders.Item("Desktop");
            var shortCutLinkFilePath = (string) t + "\\" + "Daltevia Plugin Manager.lnk";

            var windowsApplicationShortcut = (IWshShortcut) shell.CreateShortcut(shortCutLinkFilePath);
            windowsApplicationShortcut.Description = "Daltevia Plugin Manager shortcut for my application";
            windowsApplicationShortcut.WorkingDirectory = Path.Combine(profileDistributionPath + Constants.ManagerPathWshShort + daStartInPath);
            windowsApplicationShortcut.TargetPath = Path.Combine(profileDistributionPath + Constants.ManagerExeUpdLoc);
            windowsApplicationShortcut.IconLocation = Path.Combine(profileDistributionPath + Constants.ManagerIconWshShortLoc);
            windowsApplicationShortcut.Description = "Plugin Manager";
            windowsApplicationShortcut.Save();

            // The file has to exist for this edit, so it runs after Save. It overwrites one byte
            // at a fixed offset in place, leaving the file length unchanged.
            using (var fs = new FileStream(shortCutLinkFilePath, FileMode.Open, FileAccess.ReadWrite))
            {
                fs.Seek(0x15, SeekOrigin.Begin);
                fs.WriteByte(0x22);
            }

            // Configure the Local Start Menu Shortcut
            dynamic q = shell.SpecialFolders.Item("StartMenu");
            var localMenuShortcutLinkFilePath = (string) q + "\\" + "Daltevia Plugin Manager.lnk";

            var strtLocalMenuShortcut = (IWshShortcut) shell.CreateShortcut(localMenuShortcutLinkFilePath);
            strtLocalMenuShortcut.Description = "Daltevia Plugin Manager shortcut for my application";
            strtLocalMenuShortcut.WorkingDirectory = Path.Combine(profileDistributionPath + Constants.ManagerPathWshShort + daStartInPath);
            strtLocalMenuShortcut.TargetPath = Path.Combine(profileDistributionPath + Constants.ManagerExeUpdLoc);
            strtLocalMenuShortcut.IconLocation = Path.Combine(profileDistributionPath + Constants.ManagerIconWshShortLoc);
            strtLocalMenuShortcut.Description = "Plugin Manager";
            strtLocalMenuShortcut.Save();

            using (var fs = new FileStream(localMenuShortcutLinkFilePath, FileMode.Open, FileAccess.ReadWrite))
            {
                fs.Seek(0x15, SeekOrigin.Begin);
                fs.WriteByte(0x22);
            }
        }

        /// <summary>
        /// With no default capture device the level drops to 0. Otherwise the peak, a value from 0
        /// to 1, is scaled and rounded, so 0.374 gives 37. A new enumerator is created on every
        /// tick.
        /// </summary>
        private void dtClockTime_Tick(object sender, EventArgs e)
        {
            var enumerator = new MMDeviceEnumerator();
            if (!enumerator.HasDefaultAudioEndpoint(DataFlow.Capture, Role.Console))
            {
                VolumeBarLevel = 0;
                return;
            }
            var device = enumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Console);
            VolumeBarLevel = (int) Math.Round((device.AudioMeterInformation.MasterPeakValue * 100));
        }

        /// <summary>
        /// Downloads an XML document from S3 and appends a selenuser element carrying the profile
        /// ID and time, with CPU, GPU, OS, PN and RAM written as empty strings. It then uploads the
        /// document back under the same key. A missing root element, a non-OK upload status or any
        /// other exception is reported through GeneralError.
        /// </summary>
        public async Task UpdateDalteviaUserData(string trainID, string trainDateTime)
        {
            try
            {
                var dalteviaBucketName = "sample-app-bucket";
                var s3FileKey = "default_throttle_settings.xml";

                var vCpu = String.Empty;
                var vRam = String.Empty;
                var vOsVersion = String.Empty;
                var vHostname = String.Empty;
                var vGpu = String.Empty;

                // amazon connection, with the credentials of the machine's AWS profile or environment
                var cli = new AmazonS3Client(RegionEndpoint.USEast1);
                string textFromFile2;
                using (var response2 = await cli.GetObjectAsync(dalteviaBucketName, s3FileKey))
                {
                    using (var reader = new StreamReader(response2.ResponseStream))
                    {
                        textFromFile2 = reader.ReadToEnd();
                    }
                }

                // parse xml file from amazon server
                var xmlDoc = new XmlDocument();
                // LoadXml throws on text that is not XML, and the catch below reports it.
                xmlDoc.LoadXml(textFromFile2);
                var userElement = xmlDoc.CreateElement("selenuser");
                userElement.SetAttribute("cData", trainID);
                userElement.SetAttribute("datetime", trainDateTime);
                userElement.SetAttribute("CPU", vCpu);
                userElement.SetAttribute("GPU", vGpu);
                userElement.SetAttribute("OS", vOsVersion);
                userElement.SetAttribute("PN", vHostname);
                userElement.SetAttribute("RAM", vRam);

                if (xmlDoc.DocumentElement != null)
                {
                    xmlDoc.DocumentElement.AppendChild(userElement);
                }
                else
                {
                    throw new Exception(Constants.CloudDownloadError);
                }

                // The document is written out with tab indentation into a string, which is then
                // encoded as UTF-8 for the upload.
                var sb = new StringBuilder();
                using (var sw = new StringWriter(sb))
                {
                    var xmlsettings = new XmlWriterSettings
                    {
                        Indent = true,
                        IndentChars = "\t",
                        NewLineOnAttributes = false
                    };
                    using (var xw = XmlWriter.Create(sw, xmlsettings))
                    {
                        xmlDoc.WriteTo(xw);
                    }
                }

                using (var objStrm = new MemoryStream(Encoding.UTF8.GetBytes(sb.ToString())))
                {
                    // put xml file to amazon
                    var request = new PutObjectRequest
                    {
                        BucketName = dalteviaBucketName,
                        Key = s3FileKey,
                        InputStream = objStrm,
                        ContentType = Constants.EmNetCmdEngUserAgent
                    };

                    var response3 = await cli.PutObjectAsync(request);

                    if (response3.HttpStatusCode != System.Net.HttpStatusCode.OK)
                    {
                        throw new Exception(Constants.CloudDownloadError);
                    }
                }
            }
            catch (Exception error)
            {
                Constants.ErrorHandler.GeneralError(error.Message, Constants.SenUserError);
            }
        }

        /// <summary>
        /// RegisteredDomain and RootObject mirror the key server's JSON reply, with every field
        /// read as a string. In SetUpLicKey only status, product_ref, date_expiry and the first
        /// registered_domain decide the outcome.
        /// </summary>
        public class RegisteredDomain
        {
            public string id { get; set; }
            public string lic_key_id { get; set; }
            public string lic_key { get; set; }
            public string registered_domain { get; set; }
        }

        /// <summary>
        /// date_expiry must parse as a date for SetUpLicKey to get past its day count, even on
        /// branches that do not use the result.
        /// </summary>
        public class RootObject
        {
            public string error_code { get; set; }
            public string product_ref { get; set; }
            public string result { get; set; }
            public string message { get; set; }
            public string status { get; set; }
            public string max_allowed_domains { get; set; }
            public string email { get; set; }
            public List<RegisteredDomain> registered_domains { get; set; }
            public string date_created { get; set; }
            public string date_renewed { get; set; }
            public string date_expiry { get; set; }
        }
    }
}
