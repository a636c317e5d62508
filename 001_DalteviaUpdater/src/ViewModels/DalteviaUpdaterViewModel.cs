/*
 * Runs the updater's startup window. The constructor reads the persisted flags in DasCore.ESet and
 * takes one of three paths: show the EULA, check for and apply a Squirrel update, or launch
 * Daltevia after a short delay. Before the first update check, game-plugin XMLs whose first
 * Command element lacks a HasCBB attribute are rewritten through DataService so the attribute
 * exists. The Show* boolean properties steer what the view displays, and the methods flip them as
 * the flow moves between EULA, startup, update progress and release notes. Accepting the EULA
 * saves that choice and navigates to InstallViewModel. The close commands end the app through
 * DasCore.
 */
using DalteviaUpdater.Models;
using DalteviaUpdater.Services;
using SimpleWPF.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using SimpleWPF.Input;
using DalteviaUpdater.Properties;
using System.Xml;
using DalteviaUpdater.ECORE;
using Squirrel;
using PluginManager.ECORE;

namespace DalteviaUpdater.ViewModels
{
    public class DalteviaUpdaterViewModel : NavigationViewModelBase
    {
        #region Timers
        /// <summary>
        /// Both are DispatcherTimers, so their Tick handlers run on the UI thread and may set the
        /// view properties directly. Each handler stops its own timer, so each timer fires once.
        /// </summary>
        DispatcherTimer WaitForDalteviaTimer;
        DispatcherTimer WaitForEulaTimer;
        #endregion

        #region Fields
        private string _appVersion;
        private string _progessText;
        private string _releaseNotes;
        private string _licenseErrorMessage;
        private string _eLicenseKey;
        private double _updaterProgress;
        private bool _otherAppIsRunning;
        private bool _showReleaseNotes;
        private bool _showShutDownButton;
        private bool _showUpdateProgess;
        private bool _showErrorMessage;
        private bool _showStartupView;
        private bool _showCheckButton;
        private bool _showTopBar;
        private bool _showSuccessMessage;
        private bool _showUpdateView;
        private bool _showInstallView;
        private bool _showEULAView;
        private bool _showSetupView;
        private bool _showEULAButton;
        private string _helpContent;
        private bool _showHelp;
        #endregion        
        #region Observable Collections
        public ObservableCollection<GPDetail> Modes { get; set; }
        /// <summary>
        /// ConformXMLs fills these through LoadCmds and LoadGPDetails, hands them to
        /// DataService.SaveXml, and clears them again for each file it rewrites.
        /// </summary>
        public ObservableCollection<ECommand> ECommands { get; set; }
        public ObservableCollection<GPDetail> GPDetails { get; set; }
        #endregion
        #region Relay Commands
        public ICommand CloseUpdaterViewCommand { get; private set; }
        public ICommand EULAYesCommand { get; private set; }
        public ICommand EULANoCommand { get; private set; }
        public ICommand CloseAppCommand { get; private set; }
        #endregion
        #region Properties

        /// <summary>
        /// Each setter goes through the base class's OnPropertyChanged helper with its own name as
        /// a string literal. That literal must stay equal to the property name if the property is
        /// renamed.
        /// </summary>
        public string AppVersion
        {
            get { return _appVersion; }
            set { OnPropertyChanged(ref _appVersion, value, "AppVersion"); }
        }
        public string ProgessText
        {
            get { return _progessText; }
            set { OnPropertyChanged(ref _progessText, value, "ProgessText"); }
        }        
        /// <summary>
        /// Holds the last percentage Squirrel's UpdateApp reported through UpdateAppProgress.
        /// CheckforUpdate compares it with 99 once the update returns.
        /// </summary>
        public double UpdaterProgress
        {            
            get { return _updaterProgress; }
            
            set { OnPropertyChanged(ref _updaterProgress, value, "UpdaterProgress"); }
        }
        public string ReleaseNotes
        {
            get { return _releaseNotes; }
            set { OnPropertyChanged(ref _releaseNotes, value, "ReleaseNotes"); }
        }        
        public string LicenseErrorMessage
        {
            get { return _licenseErrorMessage; }
            set { OnPropertyChanged(ref _licenseErrorMessage, value, "LicenseErrorMessage"); }
        }     
        public string ELicenseKey
        {
            get { return _eLicenseKey; }
            set { OnPropertyChanged(ref _eLicenseKey, value, "ELicenseKey"); }
        }      
        public bool OtherAppIsRunning
        {
            get { return _otherAppIsRunning; }

            set { OnPropertyChanged(ref _otherAppIsRunning, value, "OtherAppIsRunning"); }
        }

        public bool ShowReleaseNotes
        {
            get { return _showReleaseNotes; }

            set { OnPropertyChanged(ref _showReleaseNotes, value, "ShowReleaseNotes"); }
        }     
        public bool ShowShutDownButton
        {
            get { return _showShutDownButton; }

            set { OnPropertyChanged(ref _showShutDownButton, value, "ShowShutDownButton"); }
        }       
        public bool ShowUpdateProgess
        {
            get { return _showUpdateProgess; }

            set { OnPropertyChanged(ref _showUpdateProgess, value, "ShowUpdateProgess"); }
        } 
        public bool ShowErrorMessage
        {
            get { return _showErrorMessage; }

            set { OnPropertyChanged(ref _showErrorMessage, value, "ShowErrorMessage"); }
        }
        public bool ShowStartupView
        {
            get
            {
                return _showStartupView;
            }

            set
            {
                OnPropertyChanged(ref _showStartupView, value, "ShowStartupView");
            }
        }
        public bool ShowCheckButton
        {
            get { return _showCheckButton; }
            set { OnPropertyChanged(ref _showCheckButton, value, "ShowCheckButton"); }
        }            
        public bool ShowTopBar
        {
            get { return _showTopBar; }

            set { OnPropertyChanged(ref _showTopBar, value, "ShowTopBar"); }
        }        
        public bool ShowSuccessMessage
        {
            get
            {
                return _showSuccessMessage;
            }

            set
            {
                OnPropertyChanged(ref _showSuccessMessage, value, "ShowSuccessMessage");
            }
        }
        public bool ShowUpdateView
        {
            get { return _showUpdateView; }

            set { OnPropertyChanged(ref _showUpdateView, value, "ShowUpdateView"); }
        }
        public bool ShowInstallView
        {
            get { return _showInstallView; }

            set { OnPropertyChanged(ref _showInstallView, value, "ShowInstallView"); }
        }
        public bool ShowEULAView
        {
            get { return _showEULAView; }

            set { OnPropertyChanged(ref _showEULAView, value, "ShowEULAView"); }
        }        
        public bool ShowSetupView
        {
            get { return _showSetupView; }

            set { OnPropertyChanged(ref _showSetupView, value, "ShowSetupView"); }
        }        
        
        public bool ShowEULAButton
        {
            get { return _showEULAButton; }

            set { OnPropertyChanged(ref _showEULAButton, value, "ShowEULAButton"); }
        }       
        public string HelpContent
        {
            get { return _helpContent; }

            set { OnPropertyChanged(ref _helpContent, value, "HelpContent"); }
        } 
        
        public bool ShowHelp
        {
            get { return _showHelp; }

            set { OnPropertyChanged(ref _showHelp, value, "ShowHelp"); }
        }        
        #endregion

        /// <summary>
        /// One DataService instance is reused for every file in ConformXMLs. Its document and path
        /// are static, so LoadDaXML must come before the Get and Save calls for each file.
        /// </summary>
        public DataService data = new DataService();
        /// <summary>
        /// Builds a new collection that holds a copy of the sequence's items, so the later Clear
        /// calls leave the source list alone.
        /// </summary>
        public void LoadCmds(IEnumerable<ECommand> eCommands)
        {
            ECommands = new ObservableCollection<ECommand>(eCommands);
        }
        public void LoadGPDetails(IEnumerable<GPDetail> gpdetails)
        {
            GPDetails = new ObservableCollection<GPDetail>(gpdetails);
        }

        #region Constructor
        /// <summary>
        /// The timers are created before DetermineStartup because it may start either of them. The
        /// commands are assigned only after it returns.
        /// </summary>
        public DalteviaUpdaterViewModel()
        {
            ShowEULAView = false;
            ShowInstallView = false;
            ShowUpdateView = false;
            ShowEULAButton = false;
            ShowTopBar = false;


            WaitForEulaTimer = new DispatcherTimer();
            // The EULA accept button appears five seconds after the EULA view is shown.
            WaitForEulaTimer.Interval = TimeSpan.FromMilliseconds(5000);
            WaitForEulaTimer.Tick += WaitForEulaTimer_Tick;

            WaitForDalteviaTimer = new DispatcherTimer();
            // Half-second pause before launching Daltevia on the path where updates were already
            // checked.
            WaitForDalteviaTimer.Interval = TimeSpan.FromMilliseconds(500);
            WaitForDalteviaTimer.Tick += WaitForDalteviaTimer_Tick;


            Modes = new ObservableCollection<GPDetail>();

            // Runs synchronously inside the constructor. On the update branch CheckforUpdate is
            // not awaited, so the constructor returns once that method reaches its first await,
            // and the check then carries on by itself.
            DetermineStartup();


            ShowHelp = false;




            CloseAppCommand = new RelayCommand(CloseApp);
            CloseUpdaterViewCommand = new RelayCommand(CloseUpdaterView);
            EULAYesCommand = new RelayCommand(EULAYes);
            EULANoCommand = new RelayCommand(EULANo);

            HelpContent = "Helpful Tips will appear here in this bar.";
        }

        /// <summary>
        /// Branches on two persisted flags. If EULAAccepted is false, the EULA is shown. If it is
        /// accepted and LastUpdateCheck is false, the plugin XMLs are conformed and then updates
        /// are checked. If it is accepted and LastUpdateCheck is true, the default folders are
        /// created and Daltevia launches once the 500 ms timer fires.
        /// </summary>
        public void DetermineStartup()
        {
            if(DasCore.ESet.EULAAccepted)
            {
                ShowStartupView = true;

                if(!DasCore.ESet.LastUpdateCheck)
                {
                    // ConformXMLs runs to completion before the update check starts, so plugin
                    // files are rewritten first.
                    ConformXMLs();
                    CheckforUpdate();
                }
                else
                {
                    DasCore.CreateDefaultFolders();
                    WaitForDalteviaTimer.Start();
                }
               
                
            }
            else
            {
                ShowEULAView = true;
                WaitForEulaTimer.Start();
            }

        }

        private void WaitForEulaTimer_Tick(object sender, EventArgs e)
        {
            ShowEULAButton = true;
            WaitForEulaTimer.Stop();
        }

        private void WaitForDalteviaTimer_Tick(object sender, EventArgs e)
        {
            WaitForDalteviaTimer.Stop();
            LaunchDaltevia();
        }
        #endregion

        /// <summary>
        /// The using block disposes the UpdateManager after the check or the update. The bare catch
        /// turns any exception from creating the manager, checking, comparing versions or applying
        /// the update into UpdateFailedError.
        /// </summary>
        public async Task CheckforUpdate()
        {
            try
            {
                using (var manager = new UpdateManager(Resources.UpdateURL))
                {
                    UpdateInfo updateInfo = await manager.CheckForUpdate();

                    // LastUpdateCheck is saved as true as soon as the check returns, before any
                    // update is applied. The next start therefore takes the launch path even if
                    // the update below fails.
                    DasCore.ESet.LastUpdateCheck = true;
                    DasCore.ESet.SaveESettings();


                    // Only a strictly newer release switches to the update view. An equal or older
                    // version falls through to a 500 ms wait and then a launch.
                    if (updateInfo.FutureReleaseEntry.Version > updateInfo.CurrentlyInstalledVersion.Version)
                    {
                        ShowStartupView = false;
                        ShowUpdateView = true;
                        ShowUpdateProgess = true;


                        // A missing or unplayable sound is reported, but the update continues
                        // either way.
                        string daUpdatingSound = Path.Combine(Resources.CoreVoicePack, "UpdatingStandby.m4a");
                        if (File.Exists(daUpdatingSound))
                        {
                            try
                            {
                                AudioPlaybackEngine.Instance.PlaySound(daUpdatingSound);
                            }
                            catch (Exception)
                            {
                                DasCore.SetError.Mp3PlaybackError();

                            }
                        }
                        else
                        {
                            DasCore.SetError.CantFindMp3Error(daUpdatingSound);
                        }

                        // Release notes are loaded before UpdateApp starts, so they are already
                        // set while the download runs.
                        GetReleaseNotes();
                        ShowReleaseNotes = true;
                        ShowShutDownButton = false;
                        await manager.UpdateApp(UpdateAppProgress);

                        // The shutdown button replaces the progress bar only when the last
                        // reported progress is exactly 99. Any other final value leaves the
                        // progress view showing.
                        if (UpdaterProgress == 99)
                        {
                            ShowUpdateProgess = false;
                            ShowShutDownButton = true;
                        }
                    }
                    else
                    {
                        // Short pause before launching when no newer version exists.
                        await Task.Delay(500);
                        LaunchDaltevia();
                    }
                }
            }
            catch
            {
                DasCore.SetError.UpdateFailedError();
            }
        }

        private void UpdateAppProgress(int percentage)
        {
            UpdaterProgress = percentage;
        }

        /// <summary>
        /// Streams the release-notes XML from Resources.ServerReleaseNotes and reads the Text
        /// attribute of the Note1 and AppVer start elements. If either element appears more than
        /// once, the last one wins. An element without Text leaves the earlier value in place. Any
        /// error is reported as UpdateFailedError and is not passed on, so the caller's flow
        /// continues.
        /// </summary>
        public void GetReleaseNotes()
        {
            try
            {
                string loadLoc = Resources.ServerReleaseNotes;

                using (XmlReader reader = XmlReader.Create(loadLoc))
                {
                    while (reader.Read())
                    {
                        if (reader.IsStartElement())
                        {
                            switch (reader.Name)
                            {
                                case "Note1":

                                    string holdNote1 = reader["Text"];

                                    if (holdNote1 != null)
                                    {
                                        ReleaseNotes = holdNote1;
                                    }

                                    break;

                                case "AppVer":
                                    string holdNote2 = reader["Text"];

                                    if (holdNote2 != null)
                                    {
                                        AppVersion = holdNote2;
                                    }

                                    break;
                            }
                        }
                    }

                    reader?.Close();

                }
            }
            catch (Exception)
            {
                DasCore.SetError.UpdateFailedError();
            }

        }


        /// <summary>
        /// Acceptance is saved before navigating, so the next start skips the EULA. Constructing
        /// InstallViewModel starts its install sequence at once.
        /// </summary>
        private void EULAYes()
        {
            ShowEULAView = false;
            DasCore.ESet.EULAAccepted = true;
            DasCore.ESet.SaveESettings();
            Navigate(new InstallViewModel());
        }

        private void EULANo()
        {
            DasCore.ShutdownApp();
        }

        private void LaunchDaltevia()
        {
            DasCore.LoadDaltevia();

        }

        /// <summary>
        /// Unlike CloseApp, this shuts down without saving ESet first.
        /// </summary>
        public void CloseUpdaterView()
        {
            DalteviaUpdater.ECORE.DasCore.ShutdownApp();
        }


        private void CloseApp()
        {
            // Settings are saved before shutdown so changes made during this session persist.
            DalteviaUpdater.ECORE.DasCore.ESet.SaveESettings();
            DalteviaUpdater.ECORE.DasCore.ShutdownApp();
        }


        #region ConformXml
        /// <summary>
        /// Scans every .xml file under the game-plugin folder and its subfolders, looking only at
        /// the first Command element. If that element lacks HasCBB, the file is reloaded through
        /// DataService and written back in full. For example, a file whose first Command has no
        /// HasCBB is rewritten. A file whose first Command has HasCBB, or that has no Command at
        /// all, is left untouched.
        /// </summary>
        private void ConformXMLs()
        {
            IEnumerable<string> allFiles = Directory.EnumerateFiles(DasCore.daGamePluginFolderDir, "*.xml", SearchOption.AllDirectories);
            foreach (string daFile in allFiles)
            {

                // Starts as true, so files without a Command element, and files that fail to
                // parse, are skipped.
                bool HasCBB = true;
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreWhitespace = true;
                settings.IgnoreComments = true;
                // With CloseInput set, closing the reader also closes the file stream, which
                // releases the file before it may be overwritten below.
                settings.CloseInput = true;
                XmlReader reader = XmlReader.Create(daFile, settings);

                try
                {
                    while (reader.Read())
                    {
                        if (reader.Name.Equals("Command") && reader.NodeType == XmlNodeType.Element)
                        {

                            if (reader.GetAttribute("HasCBB") == null)
                            {
                                HasCBB = false;
                            }

                            // Reading stops at the first Command, so later commands are never
                            // inspected.
                            break;
                        }
                    }

                    reader.Close();
                    reader.Dispose();
                }
                catch (XmlException)
                {
                    // A malformed file only closes the reader and keeps HasCBB true, so it is not
                    // rewritten.
                    reader.Close();
                }
                catch (IOException io)
                {
                    DasCore.SetError.IOError(io.Message, daFile);
                }
                if (!HasCBB)
                {
                    try
                    {
                        // LoadDaXML sets the static path that SaveXml writes to, so it must run
                        // before the Get calls and the save. SaveXml overwrites this same file.
                        data.LoadDaXML(daFile);

                        LoadGPDetails(data.GetGPDetails());
                        LoadCmds(data.GetECommands());

                        // SaveXml writes every attribute from the models, so commands that were
                        // read without HasCBB gain the attribute, holding the model's value.
                        data.SaveXml(GPDetails, ECommands);


                        // Clearing both collections and nulling the document carries nothing from
                        // this file into the next iteration.
                        GPDetails.Clear();
                        ECommands.Clear();
                        data.NulldaXML();
                    }
                    catch (IOException io)
                    {
                        DasCore.SetError.IOError(io.Message, daFile);
                    }


                }
            }


        }
        #endregion
    }


}
