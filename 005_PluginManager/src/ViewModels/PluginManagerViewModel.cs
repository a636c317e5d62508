/*
 * A WPF view model that lists the plugin folders found on disk, keeps one of them selected, and
 * drives the screens that edit, duplicate, add, delete, import, export, install, update and submit
 * them. A dispatcher timer tick fills InstalledPlugins from GlobalTools and makes the first
 * selection. After each later change on disk the code clears InstalledPlugins, rereads every
 * plugin XML with GetInstalledPluginData, and reselects by name. Edits are made on
 * PluginBeingEdited, a separate GPDetail built from the selection, and Confirm commits it
 * according to whichever Show...View flag is set. AvailablePlugins is filled from a remote XML
 * list by GetPluginData and matched by name and version against the installed set.
 */
using Amazon.S3.Model;
using Amazon.S3;
using Amazon;
using Microsoft.Win32;
using PluginManager.Services;
using PluginManager.Helpers;
using PluginManager.Models;
using PluginManager.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Diagnostics;
using SimpleWPF.Input;
using SimpleWPF.ViewModels;
using System.IO.Compression;

namespace PluginManager.ViewModels
{
    /// <summary>
    /// The property setters below rely on the base class's OnPropertyChanged(ref field, value),
    /// which stores the value and raises the change notification. Many of them then set other
    /// flags, so one assignment can toggle several bound panels.
    /// </summary>
    public class PluginManagerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Used as a one-shot deferral: the tick handler does the startup load and then stops the
        /// timer, so the constructor returns before any plugin folders are scanned.
        /// </summary>
        readonly DispatcherTimer timerStartup;
        /// <summary>
        /// Used by Confirm's delete branch and by the two navigation commands to write the selected
        /// plugin to PathTools.ActiveModeXmlPath() before the screen is left.
        /// </summary>
        public DataService data = new DataService();
        /// <summary>
        /// GPList is the default view over this instance, created on the first timer tick. The code
        /// clears and refills the collection rather than replacing it, so that view keeps tracking
        /// it.
        /// </summary>
        public ObservableCollection<GPDetail> InstalledPlugins { get; set; }
        /// <summary>
        /// Filled by GetPluginData from the remote list, trimmed of already installed names by
        /// RemoveInstalledPlugins, and cleared when the library screen is cancelled or an install
        /// finishes.
        /// </summary>
        public ObservableCollection<IPDetail> AvailablePlugins { get; set; }
        public ObservableCollection<IPUDetail> UpdatablePlugins { get; set; }
        /// <summary>
        /// Replaced wholesale by LoadModeTypes, so a view over it must be built after that call and
        /// not before.
        /// </summary>
        public ObservableCollection<ModeModel> ModeTypes { get; set; }
        readonly WindowDialogService eDialog;
        /// <summary>
        /// Set as a side effect of GetInstalledPluginData: it is reset to false for each element
        /// that has a name attribute and set to true when that element is marked installed. It ends
        /// up holding the result for the last such element read, and every GPDetail built in this
        /// class is handed that current value.
        /// </summary>
        public bool FirstLoaded = false;
        public IAsyncCommand UpdateSelectedPluginCommand { get; private set; }
        public IAsyncCommand InstallSelectedPluginCommand { get; private set; }
        public IAsyncCommand NavBackToDalteviaCommand { get; private set; }
        public IAsyncCommand NavtoDesignerCommand { get; private set; }
        public IAsyncCommand NavtoDalteviaCommand { get; private set; }
        public IAsyncCommand UploadToS3Command { get; private set; }
        public ICommand NewSubmitPluginCommand { get; private set; }
        public IAsyncCommand NewGetPluginCommand { get; private set; }
        public ICommand SearchReFilterCommand { get; private set; }
        public ICommand RefreshSearchCommand { get; private set; }
        public ICommand SearchFilterCommand { get; private set; }
        public ICommand LaunchDocsCommand { get; private set; }
        public ICommand PrintCmdListCommand { get; private set; }
        public ICommand BrowseForKeyboardFileCommand { get; private set; }
        public ICommand NewEditPluginCommand { get; private set; }
        public ICommand NewAddPluginCommand { get; private set; }
        public ICommand NewDuplicatePluginCommand { get; private set; }
        public ICommand NewDeletePluginCommand { get; private set; }
        public ICommand NewExportPluginCommand { get; private set; }
        public ICommand NewImportPluginCommand { get; private set; }
        public ICommand GetKeyboardFileCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand BrowseForImportCommand { get; private set; }
        public ICommand BrowseImageCommand { get; private set; }
        public ICommand BrowseForExportCommand { get; private set; }
        /// <summary>
        /// Several methods replace this view with a new one. NewGetPlugin uses the default view of
        /// AvailablePlugins and sorts it. OfficialPluginToggle, SearchFilter and SearchReFilter
        /// build fresh views, so a sort or filter set on an earlier view does not carry over.
        /// </summary>
        public ICollectionView InstallablePluginsList
        {
            get
            {
                return installablePluginsList;
            }
            set { OnPropertyChanged(ref installablePluginsList, value); }
        }
        /// <summary>
        /// Null until the first timer tick assigns the default view of InstalledPlugins. Selection
        /// is tracked through MoveCurrentTo and CurrentItem, and the result is then copied into
        /// ESelectedGamePlugin so that its setter runs.
        /// </summary>
        public ICollectionView GPList
        {
            get
            {
                return gpList;
            }
            set { OnPropertyChanged(ref gpList, value); }
        }
        /// <summary>
        /// Bound list of mode types for the new-plugin screen. Confirm refuses a new plugin until
        /// ESelectedModeType, picked from this list, is non-null.
        /// </summary>
        public ICollectionView ModeTypesView
        {
            get
            {
                return modeTypesView;
            }
            set { OnPropertyChanged(ref modeTypesView, value); }
        }
        /// <summary>
        /// Created blank by NewSubmitPlugin, read by UploadToS3 for validation and by SaveModeXml
        /// for the written attributes, and set to null by Cancel when the submit screen closes.
        /// </summary>
        public SubmitDetail EUserData
        {
            get
            {
                return eUserDetail;
            }
            set { OnPropertyChanged(ref eUserDetail, value); }
        }
        /// <summary>
        /// The row picked on the library screen. InstallSelectedPlugin reads its GPName to name the
        /// temporary zip and its PluginS3Location as the download address.
        /// </summary>
        public IPDetail ESelectedAvailablePlugin
        {
            get
            {
                return eSelectedAvailablePlugin;
            }
            set { OnPropertyChanged(ref eSelectedAvailablePlugin, value); }
        }
        /// <summary>
        /// Assigning a selection also recomputes the help text, whether the info panel shows, the
        /// lock flag, the keyboard-file button and the update button. A null value only stores the
        /// null and leaves those flags as they were.
        /// </summary>
        public GPDetail ESelectedGamePlugin
        {
            get
            {
                return eSelectedGamePlugin;
            }
            set
            {
                OnPropertyChanged(ref eSelectedGamePlugin, value);
                if (ESelectedGamePlugin != null)
                {
                    HelpContent = Strings.HelpContentDefault;
                    // While the edit, duplicate, export or new-plugin screen is open, changing the
                    // selection keeps the info panel hidden. In any other state the selection
                    // brings the info panel back.
                    if (ShowEditPluginView == true || ShowDuplicatePluginView == true || ShowExportPluginView == true || ShowNewPluginView == true)
                    {
                        ShowPluginInfoView = false;
                    }
                    else
                    {
                        ShowPluginInfoView = true;
                    }

                    // Entries whose EID equals Strings.CustomPluginsDummyEID are flagged.
                    // NewSubmitPlugin, NewEditPlugin and NewExportPlugin then only set a help text
                    // for them.
                    if (ESelectedGamePlugin.EID == Strings.CustomPluginsDummyEID)
                    {
                        IsWGILocked = true;
                    }
                    else
                    {
                        IsWGILocked = false;
                    }

                    // The button shows only when the selected plugin folder has a subfolder named
                    // Strings.EliteXMLDirName. This is checked only here, when a selection is
                    // assigned.
                    string daKeyboardFilePath = Path.Combine(GlobalTools.eInstalledPluginDirs, ESelectedGamePlugin.GPName, Strings.EliteXMLDirName);
                    if (Directory.Exists(daKeyboardFilePath))
                    {
                        ShowKeyboardFileBtn = true;
                    }
                    else
                    {
                        ShowKeyboardFileBtn = false;
                    }

                    // Ep1 holds Strings.Stringtrue when UpdateGPDetails found that the remote list
                    // carries a different version for this name, so the update button appears only
                    // for those plugins.
                    if (ESelectedGamePlugin.Ep1 == Strings.Stringtrue)
                    {
                        ShowUpdateAvailableButton = true;
                    }
                    else
                    {
                        ShowUpdateAvailableButton = false;
                    }
                }
            }
        }
        /// <summary>
        /// The working copy that the edit, duplicate and new screens bind to. PluginBeingSet and
        /// NewPluginBeingSet build it as a separate GPDetail so that Cancel can discard it.
        /// UpdateSelectedPlugin instead assigns the selection itself.
        /// </summary>
        public GPDetail PluginBeingEdited
        {
            get
            {
                return eEditPlugin;
            }
            set { OnPropertyChanged(ref eEditPlugin, value); }
        }
        /// <summary>
        /// Mirrors the checkbox into ShowImportButton. NewImportPlugin and Cancel reset it to
        /// false, so the import button starts hidden each time.
        /// </summary>
        public bool IsImportChecked
        {
            get
            {
                return eIsImportChecked;
            }
            set
            {
                OnPropertyChanged(ref eIsImportChecked, value);
                if (IsImportChecked == true)
                {
                    ShowImportButton = true;
                }
                else
                {
                    ShowImportButton = false;
                }
            }
        }
        /// <summary>
        /// Mirrors the confirmation checkbox into ShowDelete. It is reset to false when the delete
        /// screen opens, when it is cancelled and after a delete, so each delete needs a fresh
        /// tick.
        /// </summary>
        public bool IsDeleteChecked
        {
            get
            {
                return eIsDeleteChecked;
            }
            set
            {
                OnPropertyChanged(ref eIsDeleteChecked, value);
                if (IsDeleteChecked == true)
                {
                    ShowDelete = true;
                }
                else
                {
                    ShowDelete = false;
                }
            }
        } 
        /// <summary>
        /// Each assignment builds a new view over AvailablePlugins. True adds a filter that keeps
        /// only items whose Author equals a fixed string from Strings. False leaves the new view
        /// unfiltered and unsorted. Either way any search filter and the GPName sort from the
        /// previous view are dropped.
        /// </summary>
        public bool OfficialPluginToggle
        {
            get
            {
                return toggleOfficialPlugins;
            }
            set
            {
                OnPropertyChanged(ref toggleOfficialPlugins, value);
                if (OfficialPluginToggle == true)
                {
                    InstallablePluginsList = new CollectionViewSource { Source = AvailablePlugins }.View;
                    OnPropertyChanged(nameof(InstallablePluginsList));
                    InstallablePluginsList.Filter = i =>
                    {
                        return ((IPDetail)i).Author == Strings.WellalixStudios;
                    };
                }
                else
                {
                    InstallablePluginsList = new CollectionViewSource { Source = AvailablePlugins }.View;
                    OnPropertyChanged(nameof(InstallablePluginsList));
                }
            }
        }

        /// <summary>
        /// Path of the resized copy that Browse writes into the temp directory. The new-plugin
        /// branch of Confirm and FinishEdit copy it into the plugin folder and then delete it.
        /// </summary>
        public string ConvertedUserImage
        {
            get
            {
                return convertedUserImage;
            }
            set { OnPropertyChanged(ref convertedUserImage, value); }
        }
        public string UpdateVersion
        {
            get
            {
                return updateVersion;
            }
            set { OnPropertyChanged(ref updateVersion, value); }
        }
        /// <summary>
        /// Read live by both search predicates, so every Refresh re-evaluates the view against the
        /// current text. An empty string matches every item, because IndexOf of an empty string
        /// returns 0.
        /// </summary>
        public string SearchText
        {
            get { return searchText; }
            set { OnPropertyChanged(ref searchText, value); }
        }
        public string ProcessType
        {
            get { return processType; }
            set { OnPropertyChanged(ref processType, value); }
        }
        /// <summary>
        /// Set only through CanProcess, to fixed values between 5 and 99 chosen by the install,
        /// update and submit sequences. These values do not measure bytes or files processed.
        /// </summary>
        public double InstallerProgress
        {
            get { return installerProgress; }
            set { OnPropertyChanged(ref installerProgress, value); }
        }
        public string ProgressText
        {
            get { return progressText; }
            set { OnPropertyChanged(ref progressText, value); }
        }
        /// <summary>
        /// The plugin name at the moment edit or duplicate started. Confirm's edit branch uses it
        /// to let a plugin keep its own name even though CheckDuplicatePluginName finds that name
        /// in the list.
        /// </summary>
        public string StoredPluginName
        {
            get { return storedPluginName; }
            set { OnPropertyChanged(ref storedPluginName, value); }
        }
        public string FileNametoPrint
        {
            get { return fileNametoPrint; }
            set { OnPropertyChanged(ref fileNametoPrint, value); }
        }
        public string ErrorMessage
        {
            get
            {
                return eErrorMessage;
            }
            set { OnPropertyChanged(ref eErrorMessage, value); }
        }
        /// <summary>
        /// FinishEdit sets this to true first and to false when moving the renamed folder throws an
        /// IOException. Everything after the move is skipped in that case.
        /// </summary>
        public bool CanContinue
        {
            get
            {
                return eCanContinue;
            }
            set { OnPropertyChanged(ref eCanContinue, value); }
        }
        /// <summary>
        /// True only while the edit screen is open. It is set by NewEditPlugin and cleared by
        /// Cancel, by FinishEdit and at startup.
        /// </summary>
        public bool IsEditUnlocked
        {
            get
            {
                return eIsEditUnlocked;
            }
            set { OnPropertyChanged(ref eIsEditUnlocked, value); }
        }
        /// <summary>
        /// Set by the ESelectedGamePlugin setter from the EID comparison. NewEditPlugin,
        /// NewSubmitPlugin and NewExportPlugin read it to refuse changes to such entries.
        /// </summary>
        public bool IsWGILocked
        {
            get
            {
                return eIsWGILocked;
            }
            set { OnPropertyChanged(ref eIsWGILocked, value); }
        }
        /// <summary>
        /// False while any sub-screen or long operation is open, and true again on confirm, cancel
        /// or completion. This lets the bindings disable the main list and buttons in between.
        /// </summary>
        public bool IsUnlocked
        {
            get
            {
                return isUnlocked;
            }
            set { OnPropertyChanged(ref isUnlocked, value); }
        }
        /// <summary>
        /// Must be non-null before Confirm creates a new plugin. Its ModeType string becomes the
        /// name of the mode subfolder.
        /// </summary>
        public ModeModel ESelectedModeType
        {
            get
            {
                return eSelectedModeType;
            }
            set { OnPropertyChanged(ref eSelectedModeType, value); }
        }
        /// <summary>
        /// Taken from the import zip file name without extension. BrowseForImport uses it for the
        /// duplicate check and for selecting the imported plugin afterwards.
        /// </summary>
        public string ENewPluginName
        {
            get
            {
                return eNewPluginName;
            }
            set { OnPropertyChanged(ref eNewPluginName, value); }
        }
        /// <summary>
        /// A path relative to the plugins root, such as Bar\Bar.png, written into the icon
        /// attribute of a plugin's XML. GetInstalledPluginData later joins it with
        /// GlobalTools.eInstalledPluginDirs to rebuild the full icon path.
        /// </summary>
        public string XMLPluginIconPath
        {
            get
            {
                return xmlPluginIconPath;
            }
            set { OnPropertyChanged(ref xmlPluginIconPath, value); }
        }
        /// <summary>
        /// Shared target of SaveModeXml and SaveNewModeXml. Each caller must set it immediately
        /// before calling the writer, because neither writer takes the path as a parameter.
        /// </summary>
        public string ModeXmlPathtoWrite
        {
            get
            {
                return modeXmlPathtoWrite;
            }
            set { OnPropertyChanged(ref modeXmlPathtoWrite, value); }
        }
        public string ImportExportPath
        {
            get
            {
                return importExportPath;
            }
            set { OnPropertyChanged(ref importExportPath, value); }
        }
        public bool ShowUpdatePluginView
        {
            get
            {
                return showUpdatePluginView;
            }
            set { OnPropertyChanged(ref showUpdatePluginView, value); }
        }
        public bool ShowImportButton
        {
            get
            {
                return showImportButton;
            }
            set { OnPropertyChanged(ref showImportButton, value); }
        }
        public bool ShowDelete
        {
            get
            {
                return showDelete;
            }
            set { OnPropertyChanged(ref showDelete, value); }
        }
        public bool ShowSubmitPluginBtns
        {
            get
            {
                return showSubmitPluginBtns;
            }
            set { OnPropertyChanged(ref showSubmitPluginBtns, value); }
        }
        public bool ShowSubmitProgessView
        {
            get
            {
                return showSubmitProgessView;
            }
            set { OnPropertyChanged(ref showSubmitProgessView, value); }
        }
        public bool ShowSubmitPluginView
        {
            get
            {
                return showSubmitPluginView;
            }
            set { OnPropertyChanged(ref showSubmitPluginView, value); }
        }
        public bool ShowResearchBtn
        {
            get
            {
                return showResearchBtn;
            }
            set { OnPropertyChanged(ref showResearchBtn, value); }
        }
        public bool ShowSearchBtn
        {
            get
            {
                return showSearchBtn;
            }
            set { OnPropertyChanged(ref showSearchBtn, value); }
        }
        public bool ShowPluginSearch
        {
            get
            {
                return showPluginSearch;
            }
            set { OnPropertyChanged(ref showPluginSearch, value); }
        }
        public bool ShowNoMatch
        {
            get
            {
                return showNoMatch;
            }
            set { OnPropertyChanged(ref showNoMatch, value); }
        }
        public bool ShowInstalledPluginsView
        {
            get
            {
                return showInstalledPluginsView;
            }
            set { OnPropertyChanged(ref showInstalledPluginsView, value); }
        }
        public bool ShowAvailablePluginsSubView
        {
            get
            {
                return showAvailablePluginsSubView;
            }
            set { OnPropertyChanged(ref showAvailablePluginsSubView, value); }
        }
        public bool ShowInstallButtonsSubView
        {
            get
            {
                return showInstallButtonsSubView;
            }
            set { OnPropertyChanged(ref showInstallButtonsSubView, value); }
        }
        /// <summary>
        /// Backed by the field showProgessView. It shows the progress bar during install and update
        /// in place of the install buttons.
        /// </summary>
        public bool ShowProgessSubView
        {
            get
            {
                return showProgessView;
            }
            set { OnPropertyChanged(ref showProgessView, value); }
        }
        public bool ShowUpdateAvailableButton
        {
            get
            {
                return showUpdateAvailableButton;
            }
            set { OnPropertyChanged(ref showUpdateAvailableButton, value); }
        }
        public bool ShowAvailablePluginsView
        {
            get
            {
                return showAvailablePluginsView;
            }
            set { OnPropertyChanged(ref showAvailablePluginsView, value); }
        }
        /// <summary>
        /// Set by RemoveInstalledPlugins to whether any uninstalled plugin is left after the
        /// installed names are removed. NewGetPlugin uses it to decide whether the library screen
        /// opens.
        /// </summary>
        public bool PluginsAvailable
        {
            get
            {
                return pluginsAvailable;
            }
            set { OnPropertyChanged(ref pluginsAvailable, value); }
        }
        public bool ShowPluginEditButton
        {
            get
            {
                return showEditBtn;
            }
            set { OnPropertyChanged(ref showEditBtn, value); }
        }
        public bool ShowKeyboardFileBtn
        {
            get
            {
                return showKeyboardFileBtn;
            }
            set { OnPropertyChanged(ref showKeyboardFileBtn, value); }
        }
        public bool ShowErrorMessage
        {
            get
            {
                return showErrorMessage;
            }
            set { OnPropertyChanged(ref showErrorMessage, value); }
        }
        public bool ShowEditPluginView
        {
            get
            {
                return showEditPluginView;
            }
            set { OnPropertyChanged(ref showEditPluginView, value); }
        }
        /// <summary>
        /// Backed by showInfoView. Most screens hide it on opening, and Cancel and the completion
        /// paths set it back to true.
        /// </summary>
        public bool ShowPluginInfoView
        {
            get
            {
                return showInfoView;
            }
            set { OnPropertyChanged(ref showInfoView, value); }
        }
        public bool ShowNewPluginView
        {
            get
            {
                return showNewPluginView;
            }
            set { OnPropertyChanged(ref showNewPluginView, value); }
        }
        public bool ShowDuplicatePluginView
        {
            get
            {
                return showDuplicatePluginView;
            }
            set { OnPropertyChanged(ref showDuplicatePluginView, value); }
        }
        public bool ShowDeletePluginView
        {
            get
            {
                return showDeletePluginView;
            }
            set { OnPropertyChanged(ref showDeletePluginView, value); }
        }
        public bool ShowImportPluginView
        {
            get
            {
                return showImportPluginView;
            }
            set { OnPropertyChanged(ref showImportPluginView, value); }
        }
        public bool ShowExportPluginView
        {
            get
            {
                return showExportPluginView;
            }
            set { OnPropertyChanged(ref showExportPluginView, value); }
        }
        /// <summary>
        /// The help and status text. Most refused actions, such as no selection or a locked entry,
        /// only set this instead of showing an error dialog.
        /// </summary>
        public string HelpContent
        {
            get
            {
                return helpContent;
            }
            set { OnPropertyChanged(ref helpContent, value); }
        }
        public bool ShowHelp
        {
            get
            {
                return showHelp;
            }
            set { OnPropertyChanged(ref showHelp, value); }
        }

        /// <summary>
        /// GetModeTypesList turns each of these four names into a ModeModel.ModeType string. For a
        /// new plugin the chosen name becomes a folder: picking Vehicle for plugin Bar with mode
        /// name Main writes &lt;plugins&gt;\Bar\Vehicle\Main.xml.
        /// </summary>
        public enum daModeTypes
        {
            Character, Vehicle, Interface, Misc
        }

        /// <summary>
        /// Backing fields for the properties above. They are assigned through OnPropertyChanged so
        /// that bindings are notified, except where a method reads one directly, as SearchFilter
        /// does with toggleOfficialPlugins.
        /// </summary>
        ICollectionView installablePluginsList, gpList, modeTypesView;
        SubmitDetail eUserDetail;
        IPDetail eSelectedAvailablePlugin;
        GPDetail eSelectedGamePlugin, eEditPlugin;
        bool eIsImportChecked, eIsDeleteChecked, toggleOfficialPlugins;
        string convertedUserImage, updateVersion;
        string searchText;
        string processType;
        double installerProgress;
        string progressText;
        string storedPluginName;
        string fileNametoPrint;
        string eErrorMessage;
        bool eCanContinue, eIsEditUnlocked, eIsWGILocked, isUnlocked;
        ModeModel eSelectedModeType;
        string eNewPluginName;
        string xmlPluginIconPath;
        string modeXmlPathtoWrite;
        string importExportPath;
        bool showEditBtn, showUpdatePluginView;
        bool showImportButton, showDelete;
        bool showSubmitPluginBtns, showSubmitProgessView, showSubmitPluginView;
        bool showResearchBtn, showSearchBtn;
        bool showPluginSearch, showNoMatch;
        bool showInstalledPluginsView;
        bool showAvailablePluginsSubView, showInstallButtonsSubView;
        bool showProgessView, showUpdateAvailableButton;
        bool showAvailablePluginsView, pluginsAvailable;
        bool showKeyboardFileBtn;
        bool showErrorMessage, showEditPluginView, showInfoView, showNewPluginView, showDuplicatePluginView, showDeletePluginView, showImportPluginView, showExportPluginView;
        string helpContent;
        bool showHelp;
        /// <summary>
        /// Sets up the collections, the mode types and the commands. The disk scan, the selection
        /// and the optional online check are left to the first timer tick.
        /// </summary>
        public PluginManagerViewModel()
        {
            // With a 5 millisecond interval the first tick comes almost at once on the dispatcher,
            // after the constructor has returned.
            timerStartup = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(5),
            };
            timerStartup.Tick += new EventHandler(TimerStartup_Tick);
            timerStartup.Start();

            eDialog = new WindowDialogService();

            InstalledPlugins = new ObservableCollection<GPDetail>();
            AvailablePlugins = new ObservableCollection<IPDetail>();
            UpdatablePlugins = new ObservableCollection<IPUDetail>();
            ModeTypes = new ObservableCollection<ModeModel>();
            // LoadModeTypes replaces the empty ModeTypes created just above with a filled
            // collection. The view on the next line must therefore be built afterwards, or it
            // would wrap the empty instance.
            LoadModeTypes(GetModeTypesList());
            ModeTypesView = new CollectionViewSource { Source = ModeTypes }.View;
            OnPropertyChanged(nameof(ModeTypesView));

            // The async commands wrap Task-returning methods and ignore the command parameter. The
            // synchronous ones call void methods directly.
            NewSubmitPluginCommand = new RelayCommand(NewSubmitPlugin);
            UploadToS3Command = new AsyncCommand(e => UploadToS3());
            SearchReFilterCommand = new RelayCommand(SearchReFilter);
            RefreshSearchCommand = new RelayCommand(RefreshSearch);
            SearchFilterCommand = new RelayCommand(SearchFilter);
            LaunchDocsCommand = new RelayCommand(LaunchDocs);
            PrintCmdListCommand = new RelayCommand(PrintCmdList);
            NewGetPluginCommand = new AsyncCommand(e => NewGetPlugin());
            NewEditPluginCommand = new RelayCommand(NewEditPlugin);
            NewDuplicatePluginCommand = new RelayCommand(NewDuplicatePlugin);
            NewAddPluginCommand = new RelayCommand(NewAddPlugin);
            NewDeletePluginCommand = new RelayCommand(NewDeletePlugin);
            NewExportPluginCommand = new RelayCommand(NewExportPlugin);
            NewImportPluginCommand = new RelayCommand(NewImportPlugin);
            GetKeyboardFileCommand = new RelayCommand(GetKeyboardFile);
            BrowseForKeyboardFileCommand = new RelayCommand(BrowseForKeyboardFile);
            BrowseForImportCommand = new RelayCommand(BrowseForImport);
            BrowseForExportCommand = new RelayCommand(BrowseForExport);
            BrowseImageCommand = new RelayCommand(Browse);
            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
            InstallSelectedPluginCommand = new AsyncCommand(e => InstallSelectedPlugin());
            UpdateSelectedPluginCommand = new AsyncCommand(e => UpdateSelectedPlugin());
            NavtoDesignerCommand = new AsyncCommand(e => NavtoDesigner());
            NavtoDalteviaCommand = new AsyncCommand(e => NavtoDaltevia());
            NavBackToDalteviaCommand = new AsyncCommand(e => NavBackToDaltevia());
        }
        /// <summary>
        /// Does the one-time startup work: it fills and sorts the installed list, sets the initial
        /// panel flags, optionally starts the online list fetch, chooses the help panel state,
        /// restores the last selection, and then stops the timer.
        /// </summary>
        void TimerStartup_Tick(object sender, System.EventArgs e)
        {
            // The startup load comes from GlobalTools.GetInstalledPlugins. Every later reload in
            // this class uses GetInstalledPluginData instead.
            foreach (GPDetail installedPlugin in GlobalTools.GetInstalledPlugins())
            {
                InstalledPlugins.Add(installedPlugin);
            }
            GPList = CollectionViewSource.GetDefaultView(InstalledPlugins);
            OnPropertyChanged(nameof(GPList));
            // Sorts the view by GPName. MoveCurrentToFirst below therefore picks the
            // alphabetically first plugin, not the first one added.
            GPList.SortDescriptions.Add(new SortDescription("GPName", ListSortDirection.Ascending));
            OnPropertyChanged(nameof(GPList));
            IsUnlocked = true;
            IsEditUnlocked = false;
            ShowPluginEditButton = true;
            ShowAvailablePluginsView = false;
            ShowInstalledPluginsView = true;
            // GetPluginData is started without being awaited, so this tick carries on while the
            // list is read. UpdateSelectedPlugin sets E9 to Strings.Stringtrue, and after that
            // this startup fetch is skipped.
            if (GlobalTools.eSettingsFile.E9 == Strings.StringFalse)
            {
                GetPluginData();
            }
            HelpContent = Strings.HelpContentStartup;

            if (GlobalTools.eSettingsFile.ShowInstructions == true)
            {
                ShowHelp = true;
            }
            else
            {
                ShowHelp = false;
            }

            // Recovers the plugin folder name two levels above the last active mode file. For
            // <plugins>\Foo\Character\Main.xml, the first GetDirectoryName gives
            // <plugins>\Foo\Character, the second gives <plugins>\Foo, and GetFileName gives Foo.
            if (!string.IsNullOrWhiteSpace(Path.GetDirectoryName(GlobalTools.eSettingsFile.LastActiveMode)))
            {
                string strGPName = Path.GetDirectoryName(GlobalTools.eSettingsFile.LastActiveMode);
                string strGPName2 = Path.GetDirectoryName(strGPName);
                string filename = Path.GetFileName(strGPName2);
                bool scrollTostoredPlugin = false;

                // The loop does not break, so with repeated names the last match would win. With
                // unique names at most one item matches.
                foreach (GPDetail plugin in InstalledPlugins)
                {
                    if (plugin.GPName == filename)
                    {
                        scrollTostoredPlugin = true;
                        GPList.MoveCurrentTo(plugin);
                        ESelectedGamePlugin = (GPDetail)GPList.CurrentItem;
                    }
                }

                // When the stored name matches no installed plugin, for example after it was
                // deleted, the sorted first item is selected instead.
                if (scrollTostoredPlugin == false)
                {
                    GPList.MoveCurrentToFirst();
                    ESelectedGamePlugin = (GPDetail)GPList.CurrentItem;
                }
            }
            else
            {
                GPList.MoveCurrentToFirst();
                ESelectedGamePlugin = (GPDetail)GPList.CurrentItem;
            }
            //Stop Timer
            timerStartup.Stop();
        }
        /// <summary>
        /// Opens the submit form for the selected plugin. Locked entries and the entry whose GPName
        /// equals Strings.MessageIDDelKeyProgram get only a help text. With no selection only the
        /// no-selection help text is set.
        /// </summary>
        public void NewSubmitPlugin()
        {
            if (CheckifAppIsOpen() != true)
            {
                if (ESelectedGamePlugin != null)
                {
                    if (IsWGILocked == true)
                    {
                        HelpContent = Strings.HelpContentSubmitWGIPlugin;
                    }
                    else if (ESelectedGamePlugin.GPName == Strings.MessageIDDelKeyProgram)
                    {
                        HelpContent = Strings.HelpContentSubmitInProgramPlugin;
                    }
                    else

                    {
                        // Handle, email and target start empty, and UploadToS3 refuses to continue
                        // until each is filled in. Description and name are prefilled from the
                        // selection.
                        EUserData = new SubmitDetail()
                        {
                            Handle = string.Empty,
                            Email = string.Empty,
                            MadeFor = string.Empty,
                            PluginDescription = ESelectedGamePlugin.PluginDescription,
                            PluginName = ESelectedGamePlugin.GPName,
                        };
                        ShowSubmitPluginBtns = true;
                        ShowSubmitProgessView = false;
                        ShowPluginInfoView = false;
                        IsUnlocked = false;
                        ShowSubmitPluginView = true;
                        HelpContent = Strings.HelpContentSubmitPlugin;
                    }
                }
                else
                {
                    HelpContent = Strings.HelpContentNoPluginSelected;
                }
            }
        }
        /// <summary>
        /// Opens the library screen. It awaits a fresh copy of the remote list, removes the names
        /// that are already installed, and shows what remains sorted by name. If nothing remains it
        /// stays on the installed screen with a help text.
        /// </summary>
        public async Task NewGetPlugin()
        {
            if (CheckifAppIsOpen() != true)
            {
                await GetPluginData();

                RemoveInstalledPlugins();

                // This is the default view of AvailablePlugins rather than a new
                // CollectionViewSource view, unlike the views that the search and toggle methods
                // build.
                InstallablePluginsList = CollectionViewSource.GetDefaultView(AvailablePlugins);
                OnPropertyChanged(nameof(InstallablePluginsList));

                InstallablePluginsList.SortDescriptions.Add(new SortDescription("GPName", ListSortDirection.Ascending));
                OnPropertyChanged(nameof(InstallablePluginsList));

                // The first remaining item is preselected so that the install command has an
                // ESelectedAvailablePlugin to read.
                if (PluginsAvailable == true)
                {
                    InstallablePluginsList.MoveCurrentToFirst();
                    ESelectedAvailablePlugin = (IPDetail)InstallablePluginsList.CurrentItem;
                    IsUnlocked = false;
                    ShowInstalledPluginsView = false;
                    ShowPluginInfoView = false;
                    ShowProgessSubView = false;
                    ShowSearchBtn = true;
                    ShowPluginSearch = true;
                    ShowSearchBtn = true;
                    ShowPluginSearch = true;
                    ShowAvailablePluginsView = true;
                    ShowAvailablePluginsSubView = true;
                    ShowInstallButtonsSubView = true;
                }
                else
                {
                    ShowAvailablePluginsView = false;
                    ShowPluginInfoView = true;
                    HelpContent = Strings.HelpContentNoPluginInstall;
                }
            }
        }
        /// <summary>
        /// Opens the edit screen on a copy of the selection. StoredPluginName is captured before
        /// the copy is made, so Confirm can later tell a kept name from a clash with another
        /// plugin.
        /// </summary>
        public void NewEditPlugin()
        {
            if (CheckifAppIsOpen() != true)
            {
                if (ESelectedGamePlugin != null)
                {
                    if (IsWGILocked == true)
                    {
                        HelpContent = Strings.HelpContentEditWGIPlugin;
                    }
                    else if (ESelectedGamePlugin.GPName == Strings.MessageIDDelKeyProgram)
                    {
                        HelpContent = Strings.HelpContentEditInProgramPlugin;
                    }
                    else
                    {
                        StoredPluginName = ESelectedGamePlugin.GPName;
                        ShowPluginEditButton = false;
                        ShowPluginInfoView = false;
                        IsUnlocked = false;
                        IsEditUnlocked = true;
                        ShowEditPluginView = true;
                        PluginBeingSet();
                        HelpContent = Strings.HelpContentEditPlugin;
                    }
                }
                else
                {
                    HelpContent = Strings.HelpContentNoPluginSelected;
                }
            }
        }
        /// <summary>
        /// Starts a new plugin from a blank working copy. That copy already carries the default
        /// icon path, so Confirm's empty-icon branch is not hit on the first confirm.
        /// </summary>
        public void NewAddPlugin()
        {
            if (CheckifAppIsOpen() != true)
            {
                NewPluginBeingSet();
                ShowPluginInfoView = false;
                IsUnlocked = false;
                ShowNewPluginView = true;
                HelpContent = string.Format(Strings.HelpContentAddPlugin);
            }
        }
        /// <summary>
        /// Opens the duplicate screen on a copy of the selection, and Confirm later copies the
        /// folder under the new name. Unlike edit and export, this method checks only the
        /// Strings.MessageIDDelKeyProgram entry and not IsWGILocked.
        /// </summary>
        void NewDuplicatePlugin()
        {
            if (CheckifAppIsOpen() != true)
            {
                if (ESelectedGamePlugin != null)
                {
                    if (ESelectedGamePlugin.GPName == Strings.MessageIDDelKeyProgram)
                    {
                        HelpContent = Strings.HelpContentDupeInProgramPlugin;
                    }
                    else
                    {
                        StoredPluginName = ESelectedGamePlugin.GPName;
                        PluginBeingSet();
                        ShowPluginInfoView = false;
                        IsUnlocked = false;
                        ShowDuplicatePluginView = true;
                        HelpContent = Strings.HelpContentEditPlugin;
                    }
                }
                else
                {
                    HelpContent = Strings.HelpContentNoPluginSelected;
                }
            }
        }
        /// <summary>
        /// Only shows the confirmation screen and resets its checkbox. The folder is removed later
        /// by Confirm's delete branch.
        /// </summary>
        void NewDeletePlugin()
        {
            if (CheckifAppIsOpen() != true)
            {
                if (ESelectedGamePlugin != null)
                {
                    if (ESelectedGamePlugin.GPName == Strings.MessageIDDelKeyProgram)
                    {
                        HelpContent = Strings.HelpContentDelInProgramPlugin;
                    }
                    else
                    {
                        IsDeleteChecked = false;
                        ShowPluginInfoView = false;
                        IsUnlocked = false;
                        ShowDeletePluginView = true;
                    }
                }
                else
                {
                    HelpContent = Strings.HelpContentNoPluginSelected;
                }
            }
        }
        /// <summary>
        /// Shows the import screen. The actual extraction happens in BrowseForImport once a zip
        /// file is chosen.
        /// </summary>
        void NewImportPlugin()
        {
            if (CheckifAppIsOpen() != true)
            {
                IsImportChecked = false;
                ShowPluginInfoView = false;
                IsUnlocked = false;
                HelpContent = Strings.HelpContentImportPlugin;
                ShowImportPluginView = true;
            }
        }
        /// <summary>
        /// Shows the export screen for the selection unless the entry is locked or is the
        /// Strings.MessageIDDelKeyProgram entry. When the settings' LicenseStatus equals
        /// Strings.LicenseStatusVIP, only a help text is set.
        /// </summary>
        void NewExportPlugin()
        {
            if (CheckifAppIsOpen() != true)
            {
                if (ESelectedGamePlugin != null)
                {
                    if (IsWGILocked == true || ESelectedGamePlugin.GPName == Strings.MessageIDDelKeyProgram)
                    {
                        HelpContent = Strings.HelpContentExportInProgramPlugin;
                    }
                    else if (GlobalTools.eSettingsFile.LicenseStatus == Strings.LicenseStatusVIP)
                    {
                        HelpContent = string.Format(Strings.HelpContentExportPluginVIP);
                    }
                    else
                    {
                        ShowPluginInfoView = false;
                        ShowExportPluginView = true;
                        IsUnlocked = false;
                    }
                }
                else
                {
                    HelpContent = Strings.HelpContentNoPluginSelected;
                }
            }
        }
        /// <summary>
        /// Leaves whichever sub-screen is open without changing anything on disk and restores the
        /// main list state. The working copy in PluginBeingEdited is simply left unused.
        /// </summary>
        public void Cancel()
        {
            ShowPluginEditButton = true;
            ShowErrorMessage = false;
            IsEditUnlocked = false;
            IsUnlocked = true;
            HelpContent = Strings.HelpContentCancelPlugin;
            // Reassigning the selection reruns its setter. At this point the screen flags are
            // still set, so the setter may hide the info panel; the assignment at the end of the
            // method is what shows it again.
            GPList.MoveCurrentTo(ESelectedGamePlugin);
            ESelectedGamePlugin = (GPDetail)GPList.CurrentItem;

            if (ShowSubmitPluginView == true)
            {
                ShowSubmitPluginView = false;
                EUserData = null;
            }
            // Clearing AvailablePlugins here is why later code that needs the remote list fetches
            // it again.
            if (ShowAvailablePluginsView == true)
            {
                AvailablePlugins.Clear();
                ShowAvailablePluginsView = false;
                ShowInstalledPluginsView = true;
                ShowAvailablePluginsSubView = false;
            }
            if (ShowEditPluginView == true)
            {
                ShowEditPluginView = false;
            }
            if (ShowNewPluginView == true)
            {
                ShowNewPluginView = false;
            }
            if (ShowDuplicatePluginView == true)
            {
                ShowDuplicatePluginView = false;
            }
            if (ShowDeletePluginView == true)
            {
                ShowDeletePluginView = false;
                IsDeleteChecked = false;
            }
            if (ShowImportPluginView == true)
            {
                ShowImportPluginView = false;
                IsImportChecked = false;
            }
            if (ShowExportPluginView == true)
            {
                ShowExportPluginView = false;
            }
            ShowPluginInfoView = true;
        }
        /// <summary>
        /// Commits the open screen. Only one of the edit, duplicate, new or delete flags is
        /// expected to be set, and each branch validates PluginBeingEdited first. A failed check
        /// sets ErrorMessage and ShowErrorMessage and leaves the screen open.
        /// </summary>
        public void Confirm()
        {
            if (ShowEditPluginView == true)
            {
                // An empty icon is only replaced with the default icon path on this call. The user
                // has to confirm again for the name checks and the save to run.
                if (string.IsNullOrEmpty(PluginBeingEdited.GPIcon))
                {
                    PluginBeingEdited.GPIcon = PathTools.StringPluginIconPath();
                }
                else if (string.IsNullOrWhiteSpace(PluginBeingEdited.GPName))
                {
                    ErrorMessage = Strings.ErrorMessageEditNoPluginName;
                    ShowErrorMessage = true;
                }
                else if (PluginBeingEdited.GPName != PluginBeingEdited.GPName.TrimStart())
                {
                    ErrorMessage = Strings.ErrorMessageEditPluginStartSpace;
                    ShowErrorMessage = true;
                }
                else if (PluginBeingEdited.GPName != PluginBeingEdited.GPName.TrimEnd())
                {
                    ErrorMessage = Strings.ErrorMessageEditPluginEndSpace;
                    ShowErrorMessage = true;
                }
                else if (CheckDuplicatePluginName(PluginBeingEdited.GPName))
                {
                    if (StoredPluginName == PluginBeingEdited.GPName)
                    {
                        FinishEdit();
                    }
                    else
                    {
                        ErrorMessage = Strings.ErrorMessageDuplicatePluginName;
                        ShowErrorMessage = true;
                    }
                }
                else
                {
                    FinishEdit();
                }
            }
            // Duplicate runs the same checks as edit, but any name clash is an error here, because
            // the copy must get a folder of its own.
            if (ShowDuplicatePluginView == true)
            {
                if (string.IsNullOrEmpty(PluginBeingEdited.GPIcon))
                {
                    PluginBeingEdited.GPIcon = PathTools.StringPluginIconPath();
                }
                else if (string.IsNullOrWhiteSpace(PluginBeingEdited.GPName))
                {
                    ErrorMessage = Strings.ErrorMessageEditNoPluginName;
                    ShowErrorMessage = true;
                }
                else if (PluginBeingEdited.GPName != PluginBeingEdited.GPName.TrimStart())
                {
                    ErrorMessage = Strings.ErrorMessageEditPluginStartSpace;
                    ShowErrorMessage = true;
                }
                else if (PluginBeingEdited.GPName != PluginBeingEdited.GPName.TrimEnd())
                {
                    ErrorMessage = Strings.ErrorMessageEditPluginEndSpace;
                    ShowErrorMessage = true;
                }
                else if (CheckDuplicatePluginName(PluginBeingEdited.GPName))
                {
                    ErrorMessage = Strings.ErrorMessageDuplicatePluginName;
                    ShowErrorMessage = true;
                }
                else
                {
                    IsUnlocked = true;
                    ShowErrorMessage = false;
                    // Source and target folders differ only in the last segment. pluginDirToMove
                    // and pluginDir are the same path and are used at different steps.
                    string pluginDirToCopy = Path.Combine(GlobalTools.eInstalledPluginDirs, ESelectedGamePlugin.GPName);
                    string pluginDirToMove = Path.Combine(GlobalTools.eInstalledPluginDirs, PluginBeingEdited.GPName);
                    string pluginDir = Path.Combine(GlobalTools.eInstalledPluginDirs, PluginBeingEdited.GPName);
                    string pluginIconName = Path.GetFileNameWithoutExtension(PluginBeingEdited.GPIcon);
                    string pluginIconCopy = Path.Combine(pluginDir, PluginBeingEdited.GPName);
                    string pluginIconNameOrigin;
                    string pluginIconNameDestination;
                    string strnewpath;

                    // Rebuilds each subfolder under the new name by replacing the source prefix.
                    // For example <plugins>\Foo\Character becomes <plugins>\Bar\Character.
                    foreach (string dirPath in Directory.GetDirectories(pluginDirToCopy, "*", SearchOption.AllDirectories))
                    {
                        try
                        {
                            Directory.CreateDirectory(dirPath.Replace(pluginDirToCopy, pluginDirToMove));
                        }
                        catch (IOException exception)
                        {
                            GlobalTools.eErrorHandler.IOError(exception.Message, pluginDirToCopy);
                        }
                    }

                    // Copies every file with overwrite enabled. An error on one file is reported
                    // and the loop goes on with the rest.
                    foreach (string newPath in Directory.GetFiles(pluginDirToCopy, "*.*", SearchOption.AllDirectories))
                    {
                        try
                        {
                            File.Copy(newPath, newPath.Replace(pluginDirToCopy, pluginDirToMove), true);
                        }
                        catch (IOException exception)
                        {
                            GlobalTools.eErrorHandler.IOError(exception.Message, pluginDirToMove);
                        }
                    }

                    try
                    {
                        // The icon is first copied to a path with no extension, <plugins>\Bar\Bar,
                        // and renamed to Bar.png in the next step. The copy does not overwrite, so
                        // an existing file there raises an IOException that is reported.
                        File.Copy(PluginBeingEdited.GPIcon, pluginIconCopy);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, pluginIconCopy);
                    }

                    pluginIconNameOrigin = pluginIconCopy + ".png";

                    try
                    {
                        File.Move(pluginIconCopy, pluginIconNameOrigin);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, pluginIconNameOrigin);
                    }

                    // The file name is joined with the plugin name to give the relative icon path,
                    // Bar\Bar.png, that is stored in the XML.
                    pluginIconNameDestination = Path.GetFileName(pluginIconNameOrigin);
                    strnewpath = Path.Combine(PluginBeingEdited.GPName, pluginIconNameDestination);
                    XMLPluginIconPath = strnewpath;
                    // The copied folder still holds the source's icon, such as
                    // <plugins>\Bar\Foo.png. It is removed so that only the renamed icon remains.
                    string eDeletePNG = Path.Combine(pluginDir, ESelectedGamePlugin.GPName + ".png");
                    try
                    {
                        File.Delete(eDeletePNG);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, eDeletePNG);
                    }

                    // Every XML under the new folder is rewritten. Only files whose root element
                    // is Strings.XMLNodeGeneral are changed, and other XML files are loaded and
                    // left untouched.
                    var xmlSubDirectories = Directory.EnumerateFiles(pluginDirToMove, "*.xml", SearchOption.AllDirectories);
                    foreach (string xmlFiles in xmlSubDirectories)
                    {
                        try
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(xmlFiles);
                            string currentXMLNode = doc.DocumentElement.Name;
                            if (currentXMLNode == Strings.XMLNodeGeneral)
                            {
                                // Sets the header attributes on the node found by
                                // Strings.XMLNodeGeneralXPath: the new name and icon, the edited
                                // text fields, and a fixed author. DIP is set to
                                // GlobalTools.ToggleBinaryZero, whereas FinishEdit copies DIP from
                                // the edited plugin.
                                XmlNode eUMMDefNode = doc.SelectSingleNode(Strings.XMLNodeGeneralXPath);
                                XmlElement elem = (XmlElement)eUMMDefNode;
                                elem.SetAttribute(Strings.XMLAttributeName, PluginBeingEdited.GPName);
                                elem.SetAttribute(Strings.XMLAttributeIcon, XMLPluginIconPath);
                                elem.SetAttribute(Strings.XMLAttributeVideo, PluginBeingEdited.GPVideo);
                                elem.SetAttribute(Strings.XMLAttributeDIP, GlobalTools.ToggleBinaryZero);
                                elem.SetAttribute(Strings.XMLAttributeAuthor, Strings.PluginAuthorName);
                                elem.SetAttribute(Strings.XMLAttributeVersion, PluginBeingEdited.PluginVersion);
                                elem.SetAttribute(Strings.XMLAttributeDescription, PluginBeingEdited.PluginDescription);
                                elem.SetAttribute(Strings.XMLAttributeSetup, PluginBeingEdited.PluginSetup);
                                elem.SetAttribute(Strings.XMLAttributeEp1, PluginBeingEdited.Ep1);
                                elem.SetAttribute(Strings.XMLAttributeEp2, PluginBeingEdited.Ep2);
                                elem.SetAttribute(Strings.XMLAttributeEp3, PluginBeingEdited.Ep3);
                                elem.SetAttribute(Strings.XMLAttributeEp4, PluginBeingEdited.Ep4);
                                elem.SetAttribute(Strings.XMLAttributeEp5, PluginBeingEdited.Ep5);

                                XmlNodeList allNodes = doc.DocumentElement.ChildNodes;
                                foreach (XmlNode nodes in allNodes)
                                {
                                    if (nodes.Name.Contains(Strings.XMLNodePageName))
                                    {
                                        // Page nodes hold an image path of three
                                        // backslash-separated parts. Only the first part, the
                                        // plugin name, is swapped: Foo\Page1\img.png becomes
                                        // Bar\Page1\img.png. The value must have at least three
                                        // parts for the indexing below.
                                        if (nodes.Attributes.GetNamedItem(Strings.XMLAttributeImage).Value != string.Empty)
                                        {
                                            string fullDir = nodes.Attributes.GetNamedItem(Strings.XMLAttributeImage).Value;
                                            string[] getoldPluginName = fullDir.Split('\\');
                                            string oldPluginName = getoldPluginName[0];
                                            string oldPageName = getoldPluginName[1];
                                            string oldFileName = getoldPluginName[2];
                                            //New Plugin Name
                                            string newPluginName = PluginBeingEdited.GPName;
                                            string replacementDir = String.Join(@"\", newPluginName, oldPageName, oldFileName);
                                            // The value is written back by position, so the image
                                            // attribute is expected to be the ninth attribute
                                            // (index 8) of each page node.
                                            nodes.Attributes[8].Value = replacementDir;
                                        }

                                        XmlNodeList nestedChildren = nodes.ChildNodes;
                                        foreach (XmlNode nodeChildren in nestedChildren)
                                        {
                                            if (nodeChildren.Name.Contains(Strings.XMLNodeSubName))
                                            {
                                                // Child nodes of type click file or macro file carry
                                                // a file path in the same plugin\page\file form. It
                                                // is rewritten the same way and written back to the
                                                // attribute at index 1.
                                                if (nodeChildren.Attributes.GetNamedItem(Strings.XMLAttributeType).Value.Equals(Strings.XMLElementClickFile))
                                                {
                                                    string fullDir = nodeChildren.Attributes.GetNamedItem(Strings.XMLAttributeFile).Value;
                                                    string[] getoldPluginName = fullDir.Split('\\');
                                                    string oldPluginName = getoldPluginName[0];
                                                    string oldPageName = getoldPluginName[1];
                                                    string oldFileName = getoldPluginName[2];
                                                    //New Plugin Name
                                                    string newPluginName = PluginBeingEdited.GPName;
                                                    string replacementDir = String.Join(@"\", newPluginName, oldPageName, oldFileName);
                                                    nodeChildren.Attributes[1].Value = replacementDir;
                                                }
                                                if (nodeChildren.Attributes.GetNamedItem(Strings.XMLAttributeType).Value.Equals(Strings.XMLElementMacroFile))
                                                {
                                                    string fullDir = nodeChildren.Attributes.GetNamedItem(Strings.XMLAttributeFile).Value;
                                                    string[] getoldPluginName = fullDir.Split('\\');
                                                    string oldPluginName = getoldPluginName[0];
                                                    string oldPageName = getoldPluginName[1];
                                                    string oldFileName = getoldPluginName[2];
                                                    //New Plugin Name
                                                    string newPluginName = PluginBeingEdited.GPName;
                                                    string replacementDir = String.Join(@"\", newPluginName, oldPageName, oldFileName);
                                                    nodeChildren.Attributes[1].Value = replacementDir;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Each document is saved in place. A load or save IOException, or
                                // an access error, is reported for that file and the loop moves on
                                // to the next one.
                                doc.Save(xmlFiles);
                                doc = null;
                            }
                        }
                        catch (IOException exception)
                        {
                            GlobalTools.eErrorHandler.IOError(exception.Message, xmlFiles);
                        }
                        catch (UnauthorizedAccessException exception)
                        {
                            GlobalTools.eErrorHandler.AccessError(exception.Message, xmlFiles);
                        }
                    }
                    // The selection is rebuilt from the working copy. That new object is not in
                    // InstalledPlugins, which is why the list is cleared and reread, and
                    // RefreshAfterChange then reselects the reloaded item by name.
                    UpdateGPDetail();
                    ShowDuplicatePluginView = false;
                    InstalledPlugins.Clear();
                    GetInstalledPluginData();
                    RefreshAfterChange();
                }
            }
            // The new-plugin checks also require a mode type and a mode name, and apply the same
            // leading and trailing space rules to the mode name as to the plugin name.
            if (ShowNewPluginView == true)
            {
                if (string.IsNullOrEmpty(PluginBeingEdited.GPIcon))
                {
                    PluginBeingEdited.GPIcon = PathTools.StringPluginIconPath();
                }
                else if (ESelectedModeType == null)
                {
                    ErrorMessage = Strings.ErrorMessageNoTypeSelected;
                    ShowErrorMessage = true;
                }
                else if (string.IsNullOrWhiteSpace(PluginBeingEdited.GPName))
                {
                    ErrorMessage = Strings.ErrorMessageEditNoPluginName;
                    ShowErrorMessage = true;
                }
                else if (string.IsNullOrWhiteSpace(PluginBeingEdited.ModeName))
                {
                    ErrorMessage = Strings.ErrorMessageNoModeName;
                    ShowErrorMessage = true;
                }
                else if (PluginBeingEdited.GPName != PluginBeingEdited.GPName.TrimStart())
                {
                    ErrorMessage = Strings.ErrorMessageEditPluginStartSpace;
                    ShowErrorMessage = true;
                }
                else if (PluginBeingEdited.GPName != PluginBeingEdited.GPName.TrimEnd())
                {
                    ErrorMessage = Strings.ErrorMessageEditPluginEndSpace;
                    ShowErrorMessage = true;
                }
                else if (PluginBeingEdited.ModeName != PluginBeingEdited.ModeName.TrimStart())
                {
                    ErrorMessage = Strings.ErrorMessageEditModeStartSpace;
                    ShowErrorMessage = true;
                }
                else if (PluginBeingEdited.ModeName != PluginBeingEdited.ModeName.TrimEnd())
                {
                    ErrorMessage = Strings.ErrorMessageEditModeEndSpace;
                    ShowErrorMessage = true;
                }
                else if (CheckDuplicatePluginName(PluginBeingEdited.GPName))
                {
                    ErrorMessage = Strings.ErrorMessageDuplicatePluginName;
                    ShowErrorMessage = true;
                }
                else
                {
                    IsUnlocked = true;
                    PluginBeingEdited.ModeType = ESelectedModeType.ModeType;
                    ShowErrorMessage = false;
                    // The path layout is <plugins>\Name for the plugin, <plugins>\Name\ModeType
                    // for its mode folder, and <plugins>\Name\ModeType\ModeName.xml for its file.
                    // For example: <plugins>\Bar\Misc\Main.xml.
                    string strdstr = Path.Combine(GlobalTools.eInstalledPluginDirs, PluginBeingEdited.GPName);
                    string strdstrmode = Path.Combine(GlobalTools.eInstalledPluginDirs, PluginBeingEdited.GPName, PluginBeingEdited.ModeType);
                    string strexportPath = Path.Combine(strdstrmode, PluginBeingEdited.ModeName);
                    strexportPath += ".xml";
                    string strnewpath = Path.Combine(strdstr, PluginBeingEdited.GPName);
                    //create plugin folder
                    try
                    {
                        Directory.CreateDirectory(strdstr);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, strdstr);
                    }
                    //create mode folder
                    try
                    {
                        Directory.CreateDirectory(strdstrmode);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, strdstrmode);
                    }
                    // A custom icon differs from the default path because Browse replaced GPIcon
                    // with ConvertedUserImage. In that case the resized temp copy is used and
                    // deleted afterwards; otherwise the default icon file is copied.
                    if (PluginBeingEdited.GPIcon != PathTools.StringPluginIconPath())
                    {
                        try
                        {
                            File.Copy(ConvertedUserImage, strnewpath);
                        }
                        catch (IOException exception)
                        {
                            GlobalTools.eErrorHandler.IOError(exception.Message, strnewpath);
                        }
                        string eOriginPNG = strnewpath + ".png";

                        try
                        {
                            File.Move(strnewpath, eOriginPNG);
                        }
                        catch (IOException exception)
                        {
                            GlobalTools.eErrorHandler.IOError(exception.Message, eOriginPNG);
                        }
                        string eDestinationPNG = Path.GetFileName(eOriginPNG);
                        string strnewpath2 = Path.Combine(PluginBeingEdited.GPName, eDestinationPNG);
                        XMLPluginIconPath = strnewpath2;

                        try
                        {
                            // By now the extensionless copy has been renamed to .png, so this
                            // delete targets a name that is already gone. The removal of the temp
                            // image on the next line is the part that has an effect.
                            File.Delete(strnewpath);
                            File.Delete(ConvertedUserImage);
                        }
                        catch (IOException exception)
                        {
                            GlobalTools.eErrorHandler.IOError(exception.Message, strnewpath);
                        }
                    }
                    else
                    {
                        try
                        {
                            File.Copy(PluginBeingEdited.GPIcon, strnewpath);
                        }
                        catch (IOException exception)
                        {
                            GlobalTools.eErrorHandler.IOError(exception.Message, strnewpath);
                        }
                        string eOriginPNG = strnewpath + ".png";
                        try
                        {
                            File.Move(strnewpath, eOriginPNG);
                        }
                        catch (IOException exception)
                        {
                            GlobalTools.eErrorHandler.IOError(exception.Message, eOriginPNG);
                        }
                        string eDestinationPNG = Path.GetFileName(eOriginPNG);
                        string strnewpath2 = Path.Combine(PluginBeingEdited.GPName, eDestinationPNG);
                        XMLPluginIconPath = strnewpath2;
                    }
                    // SaveNewModeXml reads ModeXmlPathtoWrite, XMLPluginIconPath and
                    // PluginBeingEdited, so all three must be set before this call.
                    ModeXmlPathtoWrite = strexportPath;
                    SaveNewModeXml();
                    // The new file is marked installed by SaveNewModeXml, so the reread picks the
                    // plugin up, and RefreshAfterChange selects it by name.
                    InstalledPlugins.Clear();
                    GetInstalledPluginData();
                    ShowNewPluginView = false;
                    RefreshAfterChange();
                }
            }
            // The delete branch does not look at IsDeleteChecked itself. The confirm button is
            // shown only through ShowDelete, which mirrors that checkbox.
            if (ShowDeletePluginView == true)
            {
                IsUnlocked = true;
                string daFileRemove = Path.Combine(GlobalTools.eInstalledPluginDirs, ESelectedGamePlugin.GPName);

                // The entry is removed from the list before its folder is deleted, and another
                // plugin is made current. The active-mode file written next therefore points at a
                // remaining plugin rather than the one being removed.
                InstalledPlugins.Remove(ESelectedGamePlugin);
                GPList.Refresh();
                ESelectedGamePlugin = InstalledPlugins.ElementAt(0);
                data.SaveNewModeXml(ESelectedGamePlugin, PathTools.ActiveModeXmlPath());
                ShowDeletePluginView = false;
                DeletePlugin(daFileRemove);
                GPList.MoveCurrentToFirst();
                ESelectedGamePlugin = (GPDetail)GPList.CurrentItem;
                IsDeleteChecked = false;
            }
        }
        /// <summary>
        /// Commits an edit. It renames the folder when the name changed, puts the icon at
        /// &lt;NewName&gt;.png, rewrites the plugin XML files to the new name and paths, and then
        /// reloads and reselects the list.
        /// </summary>
        public void FinishEdit()
        {
            IsUnlocked = true;
            ShowErrorMessage = false;
            string strdstr = Path.Combine(GlobalTools.eInstalledPluginDirs, ESelectedGamePlugin.GPName);
            string strdstrnew = Path.Combine(GlobalTools.eInstalledPluginDirs, PluginBeingEdited.GPName);
            string pluginIconName = Path.GetFileNameWithoutExtension(PluginBeingEdited.GPIcon);
            string pluginIconCopy = Path.Combine(strdstrnew, pluginIconName + ".png");
            string pluginIconNameOrigin = Path.Combine(strdstrnew, PluginBeingEdited.GPName + ".png");
            string pluginIconTargetMove = Path.GetFileName(ESelectedGamePlugin.GPIcon);
            string pluginIconTargetDelete = Path.Combine(strdstrnew, pluginIconTargetMove);
            CanContinue = true;

            // When the name is unchanged both paths are equal and the folder is left where it is.
            // Directory.Move does not accept an existing target, and the duplicate check has
            // already ruled out a different plugin with that name.
            if (strdstr != strdstrnew)
            {
                try
                {
                    Directory.Move(strdstr, strdstrnew);
                }
                catch (IOException exception)
                {
                    GlobalTools.eErrorHandler.IOError(Strings.MessageIDCmdListFile, exception.Message);
                    CanContinue = false;
                }
            }
            if (CanContinue == true)
            {
                // The icon path on the working copy differs from the selection only after Browse
                // has replaced it with ConvertedUserImage.
                if (ESelectedGamePlugin.GPIcon != PluginBeingEdited.GPIcon)
                {
                    try
                    {
                        // The temp image is copied into the new folder as <icon name>.png. Then
                        // the old icon, found by its file name and now inside the moved folder, is
                        // deleted along with the temp file. Finally the copy is renamed to
                        // <NewName>.png.
                        File.Copy(ConvertedUserImage, pluginIconCopy);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, pluginIconCopy);
                    }
                    try
                    {
                        File.Delete(pluginIconTargetDelete);
                        File.Delete(ConvertedUserImage);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, pluginIconTargetDelete);
                    }
                    try
                    {
                        File.Move(pluginIconCopy, pluginIconNameOrigin);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, pluginIconNameOrigin);
                    }
                    // The selection is rebuilt from the working copy here. In the unchanged-icon
                    // branch it is rebuilt by hand so that it can carry the new icon path.
                    UpdateGPDetail();
                }
                else
                {
                    // With the icon unchanged, the method expects a file named after the old icon
                    // plus Strings.EditIconExtension in the new folder and renames it to
                    // <NewName>.png.
                    string pluginIconName2 = Path.GetFileNameWithoutExtension(ESelectedGamePlugin.GPIcon);
                    string pluginIconCopyEdit = Path.Combine(strdstrnew, pluginIconName2 + Strings.EditIconExtension);
                    try
                    {
                        File.Move(pluginIconCopyEdit, pluginIconNameOrigin);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, pluginIconNameOrigin);
                    }
                    string daPluginName = PluginBeingEdited.GPName;
                    string eAppDataDir = pluginIconNameOrigin;
                    string eModeName = PluginBeingEdited.ModeName;
                    string eModeType = PluginBeingEdited.ModeType;
                    string eLinkedTo = PluginBeingEdited.LinkedTo;
                    string eGPVideo = PluginBeingEdited.GPVideo;
                    string eDIP = PluginBeingEdited.DIP;
                    string eEID = PluginBeingEdited.EID;
                    string ePluginVersion = PluginBeingEdited.PluginVersion;
                    string ePluginDescription = PluginBeingEdited.PluginDescription;
                    string ePluginSetup = PluginBeingEdited.PluginSetup;
                    string eEp1 = PluginBeingEdited.Ep1;
                    string eEp2 = PluginBeingEdited.Ep2;
                    string eEp3 = PluginBeingEdited.Ep3;
                    string eEp4 = PluginBeingEdited.Ep4;
                    string eEp5 = PluginBeingEdited.Ep5;

                    // The selection is rebuilt with pluginIconNameOrigin, the full path of the
                    // renamed icon, as its icon. Every other field comes from the working copy.
                    ESelectedGamePlugin = new GPDetail(daPluginName, eAppDataDir, eModeName, eModeType, eLinkedTo, FirstLoaded, eGPVideo, eDIP, eEID, ePluginVersion, ePluginDescription, ePluginSetup, eEp1, eEp2, eEp3, eEp4, eEp5);
                }
                // Both branches leave the icon at <NewName>.png, so the relative path written into
                // the XML is NewName\NewName.png.
                string strnewpath = Path.Combine(PluginBeingEdited.GPName, PluginBeingEdited.GPName + ".png");
                XMLPluginIconPath = strnewpath;

                // The XML files are enumerated under the new folder path, because after a rename
                // the old path no longer exists.
                var xmlSubDirectories = Directory.EnumerateFiles(strdstrnew, "*.xml", SearchOption.AllDirectories);
                foreach (string xmlFiles in xmlSubDirectories)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(xmlFiles);

                        string currentXMLNode = doc.DocumentElement.Name;
                        if (currentXMLNode == Strings.XMLNodeGeneral)
                        {
                            XmlNode eUMMDefNode = doc.SelectSingleNode(Strings.XMLNodeGeneralXPath);
                            XmlElement elem = (XmlElement)eUMMDefNode;
                            elem.SetAttribute(Strings.XMLAttributeName, PluginBeingEdited.GPName);
                            elem.SetAttribute(Strings.XMLAttributeIcon, XMLPluginIconPath);
                            elem.SetAttribute(Strings.XMLAttributeVideo, PluginBeingEdited.GPVideo);
                            // Unlike the duplicate branch, DIP is copied from the edited plugin
                            // rather than reset.
                            elem.SetAttribute(Strings.XMLAttributeDIP, PluginBeingEdited.DIP);
                            elem.SetAttribute(Strings.XMLAttributeAuthor, Strings.PluginAuthorName);
                            elem.SetAttribute(Strings.XMLAttributeVersion, PluginBeingEdited.PluginVersion);
                            elem.SetAttribute(Strings.XMLAttributeDescription, PluginBeingEdited.PluginDescription);
                            elem.SetAttribute(Strings.XMLAttributeSetup, PluginBeingEdited.PluginSetup);
                            elem.SetAttribute(Strings.XMLAttributeEp1, PluginBeingEdited.Ep1);
                            elem.SetAttribute(Strings.XMLAttributeEp2, PluginBeingEdited.Ep2);
                            elem.SetAttribute(Strings.XMLAttributeEp3, PluginBeingEdited.Ep3);
                            elem.SetAttribute(Strings.XMLAttributeEp4, PluginBeingEdited.Ep4);
                            elem.SetAttribute(Strings.XMLAttributeEp5, PluginBeingEdited.Ep5);

                            XmlNodeList allNodes = doc.DocumentElement.ChildNodes;
                            foreach (XmlNode nodes in allNodes)
                            {
                                if (nodes.Name.Contains(Strings.XMLNodePageName))
                                {
                                    // The same plugin\page\file rewrite as in Confirm's duplicate
                                    // branch. The image is at attribute index 8 and the click and
                                    // macro file paths are at index 1.
                                    if (nodes.Attributes.GetNamedItem(Strings.XMLAttributeImage).Value != string.Empty)
                                    {
                                        string fullDir = nodes.Attributes.GetNamedItem(Strings.XMLAttributeImage).Value;
                                        string[] getoldPluginName = fullDir.Split('\\');
                                        string oldPluginName = getoldPluginName[0];
                                        string oldPageName = getoldPluginName[1];
                                        string oldFileName = getoldPluginName[2];
                                        //New Plugin Name
                                        string newPluginName = PluginBeingEdited.GPName;
                                        string replacementDir = String.Join(@"\", newPluginName, oldPageName, oldFileName);
                                        nodes.Attributes[8].Value = replacementDir;
                                    }
                                    XmlNodeList nestedChildren = nodes.ChildNodes;
                                    foreach (XmlNode nodeChildren in nestedChildren)
                                    {
                                        if (nodeChildren.Name.Contains(Strings.XMLNodeSubName))
                                        {
                                            if (nodeChildren.Attributes.GetNamedItem(Strings.XMLAttributeType).Value.Equals(Strings.XMLElementClickFile))
                                            {
                                                string fullDir = nodeChildren.Attributes.GetNamedItem(Strings.XMLAttributeFile).Value;
                                                string[] getoldPluginName = fullDir.Split('\\');
                                                string oldPluginName = getoldPluginName[0];
                                                string oldPageName = getoldPluginName[1];
                                                string oldFileName = getoldPluginName[2];
                                                //New Plugin Name
                                                string newPluginName = PluginBeingEdited.GPName;
                                                string replacementDir = String.Join(@"\", newPluginName, oldPageName, oldFileName);
                                                nodeChildren.Attributes[1].Value = replacementDir;
                                            }
                                            if (nodeChildren.Attributes.GetNamedItem(Strings.XMLAttributeType).Value.Equals(Strings.XMLElementMacroFile))
                                            {
                                                string fullDir = nodeChildren.Attributes.GetNamedItem(Strings.XMLAttributeFile).Value;
                                                string[] getoldPluginName = fullDir.Split('\\');
                                                string oldPluginName = getoldPluginName[0];
                                                string oldPageName = getoldPluginName[1];
                                                string oldFileName = getoldPluginName[2];
                                                //New Plugin Name
                                                string newPluginName = PluginBeingEdited.GPName;
                                                string replacementDir = String.Join(@"\", newPluginName, oldPageName, oldFileName);
                                                nodeChildren.Attributes[1].Value = replacementDir;
                                            }
                                        }
                                    }
                                }
                            }
                            doc.Save(xmlFiles);
                            doc = null;
                        }
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, xmlFiles);
                    }
                }
                IsEditUnlocked = false;
                ShowPluginEditButton = true;
                ShowEditPluginView = false;
                // The working copy's name drives the reselection in RefreshAfterChange, so the
                // renamed plugin stays selected after the reload.
                InstalledPlugins.Clear();
                GetInstalledPluginData();
                RefreshAfterChange();
            }
        }
        /// <summary>
        /// Lets the user pick an image, resizes it with ImageHelper, saves it into the temp
        /// directory with Strings.ConvertedImageExtension, and points the working copy's icon at
        /// that temp file. Cancelling the dialog changes nothing.
        /// </summary>
        void Browse()
        {
            string daImageFile = eDialog.LoadImageDialog(Strings.ImageFileFilter);
            if (!string.IsNullOrWhiteSpace(daImageFile))
            {
                // The icon first points at the chosen file and is then replaced by the resized
                // copy. If resizing throws an IOException, the original file path stays in GPIcon.
                PluginBeingEdited.GPIcon = daImageFile;
                ShowErrorMessage = false;
                try
                {
                    System.Drawing.Image resizedImage = ImageHelper.ResizeImage(daImageFile);
                    string daImageName = Path.GetFileNameWithoutExtension(daImageFile);
                    ConvertedUserImage = Path.Combine(PathTools.eTempDirectory(), daImageName + Strings.ConvertedImageExtension);
                    resizedImage.Save(ConvertedUserImage);
                    PluginBeingEdited.GPIcon = ConvertedUserImage;
                }
                catch (IOException exception)
                {
                    GlobalTools.eErrorHandler.IOError(exception.Message, daImageFile);
                }
            }
        }
        /// <summary>
        /// Copies a chosen keyboard file into the selected plugin's Strings.EliteXMLDirName folder
        /// and creates the folder when it is missing. A file of the same name that is already there
        /// is kept, not overwritten.
        /// </summary>
        void BrowseForKeyboardFile()
        {
            string daGlobalFile = eDialog.BrowseKeyboardFileDialog();
            if (!string.IsNullOrWhiteSpace(daGlobalFile))
            {
                string daXMLFile = Path.GetFileName(daGlobalFile);
                string strpath = Path.Combine(GlobalTools.eInstalledPluginDirs, ESelectedGamePlugin.GPName, Strings.EliteXMLDirName, daXMLFile);
                string strxmlpath = Path.Combine(GlobalTools.eInstalledPluginDirs, ESelectedGamePlugin.GPName, Strings.EliteXMLDirName);
                if (!Directory.Exists(strxmlpath))
                {
                    try
                    {
                        Directory.CreateDirectory(strxmlpath);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, strxmlpath);
                    }
                }
                if (!File.Exists(strpath))
                {
                    try
                    {
                        File.Copy(daGlobalFile, strpath);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, strpath);
                    }
                }
            }
        }
        /// <summary>
        /// Zips the selected plugin's folder to the path chosen in the save dialog, which is
        /// prefilled as &lt;Name&gt;.zip. A cancelled dialog just returns to the info panel.
        /// </summary>
        void BrowseForExport()
        {
            string eSaveFile = eDialog.ExportDialog(ESelectedGamePlugin.GPName + ".zip");
            if (!string.IsNullOrEmpty(eSaveFile))
            {
                ImportExportPath = eSaveFile;
                string strpath = Path.Combine(GlobalTools.eInstalledPluginDirs, ESelectedGamePlugin.GPName);
                string strsave = ImportExportPath;
                // An existing target file is refused with an error message, and the export screen
                // stays open so that another path can be chosen.
                if (File.Exists(strsave))
                {
                    ShowErrorMessage = true;
                    ErrorMessage = Strings.ErrorMessageExportPluginName;
                }
                else
                {
                    try
                    {
                        // Passing true for includeBaseDirectory puts the plugin folder itself at
                        // the root of the archive. That is why BrowseForImport extracts straight
                        // into the plugins directory.
                        ZipFile.CreateFromDirectory(strpath, strsave, CompressionLevel.NoCompression, true);
                        ShowExportPluginView = false;
                        IsUnlocked = true;
                        ShowErrorMessage = false;
                        GPList.MoveCurrentTo(ESelectedGamePlugin);
                        ESelectedGamePlugin = (GPDetail)GPList.CurrentItem;
                        IsImportChecked = false;
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, strsave);
                    }
                }
            }
            else
            {
                IsUnlocked = true;
                ShowExportPluginView = false;
                ShowPluginInfoView = true;
            }
        }
        /// <summary>
        /// Starts the program named by Strings.EliteOpenFolder with the plugin's keyboard-file
        /// folder as its argument. Only FileNotFoundException is caught and reported.
        /// </summary>
        void GetKeyboardFile()
        {
            HelpContent = Strings.HelpContentEliteKeyboard;
            string strdir = Path.Combine(GlobalTools.eInstalledPluginDirs, ESelectedGamePlugin.GPName, Strings.EliteXMLDirName);
            try
            {
                Process.Start(Strings.EliteOpenFolder, strdir);
            }
            catch (System.IO.FileNotFoundException exception)
            {
                GlobalTools.eErrorHandler.IOError(exception.Message, strdir);
            }
        }
        /// <summary>
        /// Imports a plugin zip by extracting it into the plugins root. Zips ending in
        /// Strings.ImportInvalidExtension are refused with a help text. A name that clashes,
        /// ignoring case, with an installed plugin shows an error instead.
        /// </summary>
        void BrowseForImport()
        {
            string eSaveFile = eDialog.ImportDialog();
            if (!string.IsNullOrEmpty(eSaveFile))
            {
                ImportExportPath = eSaveFile;
                if (eSaveFile.EndsWith(Strings.ImportInvalidExtension))
                {
                    HelpContent = Strings.HelpContentImportPluginError;
                }
                else
                {
                    string strpath = GlobalTools.eInstalledPluginDirs;
                    // The duplicate check and the later selection use the zip's file name. The
                    // folder that is actually created comes from the archive's own top-level
                    // entry, as written by BrowseForExport.
                    ENewPluginName = Path.GetFileNameWithoutExtension(eSaveFile);
                    if (CheckDuplicatePluginName(ENewPluginName))
                    {
                        ShowErrorMessage = true;
                        ErrorMessage = Strings.ErrorMessageImportPluginName;
                    }
                    else
                    {
                        try
                        {
                            // ZipFile.ExtractToDirectory does not overwrite existing files. A
                            // clash raises an IOException, which is reported, and the reload below
                            // still runs.
                            ZipFile.ExtractToDirectory(ImportExportPath, strpath);
                        }
                        catch (IOException exception)
                        {
                            GlobalTools.eErrorHandler.IOError(exception.Message, strpath);
                        }
                        InstalledPlugins.Clear();
                        GetInstalledPluginData();
                        GPList.SortDescriptions.Add(new SortDescription("GPName", ListSortDirection.Ascending));
                        OnPropertyChanged(nameof(GPList));
                        // Selects the imported plugin when a reloaded entry has the zip's base
                        // name. Otherwise the current item of the view is left as it was.
                        foreach (GPDetail plugin in InstalledPlugins)
                        {
                            if (plugin.GPName == ENewPluginName)
                            {
                                GPList.MoveCurrentTo(plugin);
                                ESelectedGamePlugin = (GPDetail)GPList.CurrentItem;
                            }
                        }
                        ShowImportPluginView = false;
                        IsUnlocked = true;
                    }
                }
            }
            else
            {
                IsUnlocked = true;
                ShowImportPluginView = false;
                ShowPluginInfoView = true;
            }
        }
        /// <summary>
        /// Recursively removes a plugin folder. A missing folder is reported through the error
        /// handler instead of throwing, and IOExceptions from the delete are reported the same way.
        /// </summary>
        void DeletePlugin(string strpath)
        {
            try
            {
                if (Directory.Exists(strpath))
                {
                    Directory.Delete(strpath, true);
                }
                else
                {
                    GlobalTools.eErrorHandler.IOError(Strings.ErrorMessageDirDoesNotExist, strpath);
                }
            }
            catch (IOException exception)
            {
                GlobalTools.eErrorHandler.IOError(exception.Message, strpath);
            }
        }
        /// <summary>
        /// Writes the submission XML to ModeXmlPathtoWrite: one child element carrying the handle,
        /// email, plugin name, target and description from EUserData and the selection. UploadToS3
        /// sets the path first and deletes the file once the upload is done.
        /// </summary>
        void SaveModeXml()
        {
            try
            {
                XmlWriterSettings eSettings = new XmlWriterSettings();
                eSettings.Indent = true;
                eSettings.CloseOutput = true;
                // CloseOutput makes Close on the writer also close the underlying file stream.
                XmlWriter eWriter = XmlWriter.Create(ModeXmlPathtoWrite, eSettings);

                //Save User Doc
                eWriter.WriteStartDocument();
                eWriter.WriteStartElement(Strings.eXMLSubmitNodeName);

                eWriter.WriteStartElement(Strings.eXMLSubmitSubName);
                eWriter.WriteAttributeString(Strings.eXMLSubmitAttributeName1, EUserData.Handle);
                eWriter.WriteAttributeString(Strings.eXMLSubmitAttributeName2, EUserData.Email);
                eWriter.WriteAttributeString(Strings.eXMLSubmitAttributeName3, ESelectedGamePlugin.GPName);
                eWriter.WriteAttributeString(Strings.eXMLSubmitAttributeName4, EUserData.MadeFor);
                eWriter.WriteAttributeString(Strings.eXMLSubmitAttributeName5, EUserData.PluginDescription);
                eWriter.WriteEndElement();

                eWriter.WriteFullEndElement();
                eWriter.WriteEndDocument();
                eWriter.Flush();
                eWriter.Close();
            }
            catch (IOException exception)
            {
                GlobalTools.eErrorHandler.IOError(exception.Message, ModeXmlPathtoWrite);
            }
            catch (UnauthorizedAccessException exception)
            {
                GlobalTools.eErrorHandler.AccessError(exception.Message, ModeXmlPathtoWrite);
            }
        }
        /// <summary>
        /// Writes a new plugin's mode file to ModeXmlPathtoWrite. The root is
        /// Strings.XMLNodeGeneral, so the rename rewrites in Confirm and FinishEdit recognise it,
        /// and a single mode element carries the plugin's attributes.
        /// </summary>
        void SaveNewModeXml()
        {
            try
            {
                XmlWriterSettings eSettings = new XmlWriterSettings();
                eSettings.Indent = true;
                eSettings.CloseOutput = true;
                XmlWriter eWriter = XmlWriter.Create(ModeXmlPathtoWrite, eSettings);

                eWriter.WriteStartDocument();
                eWriter.WriteStartElement(Strings.XMLNodeGeneral);

                eWriter.WriteStartElement(Strings.XMLNodeModeName);
                eWriter.WriteAttributeString(Strings.XMLAttributeName, PluginBeingEdited.GPName);
                eWriter.WriteAttributeString(Strings.XMLAttributeIcon, XMLPluginIconPath);
                eWriter.WriteAttributeString(Strings.XMLAttributeMode, PluginBeingEdited.ModeName);
                eWriter.WriteAttributeString(Strings.XMLAttributeModeType, PluginBeingEdited.ModeType);
                // Marking the element installed with Strings.Stringtrue is what makes
                // GetInstalledPluginData list this plugin. Files without that value are read and
                // skipped.
                eWriter.WriteAttributeString(Strings.ePluginInstalled, Strings.Stringtrue);
                eWriter.WriteAttributeString(Strings.ePluginInstallData, Strings.MessageIDCmdListFile);
                eWriter.WriteAttributeString(Strings.XMLAttributeVideo, PluginBeingEdited.GPVideo);
                eWriter.WriteAttributeString(Strings.XMLAttributeDIP, GlobalTools.ToggleBinaryZero);
                eWriter.WriteAttributeString(Strings.XMLAttributeAuthor, Strings.PluginAuthorName);
                eWriter.WriteAttributeString(Strings.XMLAttributeVersion, PluginBeingEdited.PluginVersion);
                eWriter.WriteAttributeString(Strings.XMLAttributeDescription, PluginBeingEdited.PluginDescription);
                eWriter.WriteAttributeString(Strings.XMLAttributeSetup, PluginBeingEdited.PluginSetup);
                eWriter.WriteAttributeString(Strings.XMLAttributeEp1, PluginBeingEdited.Ep1);
                eWriter.WriteAttributeString(Strings.XMLAttributeEp2, PluginBeingEdited.Ep2);
                eWriter.WriteAttributeString(Strings.XMLAttributeEp3, PluginBeingEdited.Ep3);
                eWriter.WriteAttributeString(Strings.XMLAttributeEp4, PluginBeingEdited.Ep4);
                eWriter.WriteAttributeString(Strings.XMLAttributeEp5, PluginBeingEdited.Ep5);
                eWriter.WriteEndElement();

                eWriter.WriteFullEndElement();
                eWriter.WriteEndDocument();
                eWriter.Flush();
                eWriter.Close();
            }
            catch (IOException exception)
            {
                GlobalTools.eErrorHandler.IOError(exception.Message, ModeXmlPathtoWrite);
            }
            catch (UnauthorizedAccessException exception)
            {
                GlobalTools.eErrorHandler.AccessError(exception.Message, ModeXmlPathtoWrite);
            }
        }
        /// <summary>
        /// Flags each installed plugin for which the remote list has an entry of the same name and
        /// a different version, by setting Ep1 to Strings.Stringtrue. Versions are compared as
        /// plain strings, so 1.0 against 1.1, and also 1.0 against 1.00, count as different. The
        /// flag is only ever set here, never cleared.
        /// </summary>
        void UpdateGPDetails()
        {
            foreach (GPDetail plugin in InstalledPlugins)
            {
                foreach (IPDetail avplugin in AvailablePlugins)
                {
                    if (avplugin.GPName == plugin.GPName)
                    {
                        if (avplugin.PluginVersion != plugin.PluginVersion)
                        {
                            plugin.Ep1 = Strings.Stringtrue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the remote plugin list from PathTools.PluginDownloadURL(), adds one IPDetail per
        /// element named Strings.ePluginListDetailNode, and then updates the Ep1 flags. Any
        /// exception is reported as a failed update, and entries already added stay in the list.
        /// </summary>
        async Task GetPluginData()
        {
            AvailablePlugins.Clear();
            try
            {
                string strPluginListURL = PathTools.PluginDownloadURL();
                XmlReaderSettings settings = new XmlReaderSettings();
                // XmlReader.ReadAsync throws InvalidOperationException unless the reader was
                // created with Async set to true.
                settings.Async = true;
                using (XmlReader oReader = XmlReader.Create(strPluginListURL, settings))
                {
                    while (await oReader.ReadAsync())
                    {
                        if (oReader.IsStartElement())
                        {
                            if (oReader.Name == Strings.ePluginListDetailNode)
                            {
                                string xGPName = oReader[Strings.ePluginListDetailNodeAttribute1];
                                string xGPIcon = oReader[Strings.ePluginListDetailNodeAttribute2];
                                string xGPS3Location = oReader[Strings.ePluginListDetailNodeAttribute3];
                                string xModeName = oReader[Strings.ePluginListDetailNodeAttribute4];
                                string xModeType = oReader[Strings.ePluginListDetailNodeAttribute5];
                                string xAuthor = oReader[Strings.ePluginListDetailNodeAttribute6];
                                string xGPVideo = oReader[Strings.ePluginListDetailNodeAttribute7];
                                string xDIP = oReader[Strings.ePluginListDetailNodeAttribute8];
                                string xPluginVersion = oReader[Strings.ePluginListDetailNodeAttribute9];
                                string xPluginDescription = oReader[Strings.ePluginListDetailNodeAttribute10];
                                string xPluginSetup = oReader[Strings.ePluginListDetailNodeAttribute11];

                                // Attributes the element lacks come through as null, and the
                                // IPDetail is still added with those nulls.
                                AvailablePlugins.Add(new IPDetail(xGPName, xAuthor, xPluginVersion, xGPS3Location, xGPIcon, xPluginDescription, xModeName, xModeType, xGPVideo, xDIP, xPluginSetup));
                            }
                        }
                    }
                    oReader.Close();
                }
                UpdateGPDetails();
            }
            catch
            {
                GlobalTools.eErrorHandler.UpdateFailedError();
            }
        }
        /// <summary>
        /// Updates the selected plugin. It refetches the remote entry, downloads the zip into the
        /// temp directory, removes the old folder, extracts the new one, deletes the zip, then
        /// reloads and reselects the list. The progress values are fixed steps between timed
        /// pauses.
        /// </summary>
        async Task UpdateSelectedPlugin()
        {
            ShowPluginInfoView = false;
            ShowUpdatePluginView = true;
            ShowAvailablePluginsSubView = false;
            ShowProgessSubView = true;
            ShowInstallButtonsSubView = false;
            IsUnlocked = false;
            // The selection itself is assigned rather than a copy, and the version from the remote
            // entry is written onto it in the loop below.
            PluginBeingEdited = ESelectedGamePlugin;
            string daPluginName = PluginBeingEdited.GPName;
            string daPluginS3Location = string.Empty;
            // The library screen strips installed plugins from the list and clears it on leaving, so it is read again here.
            await GetPluginData();
            foreach (IPDetail avplugin in AvailablePlugins)
            {
                if (avplugin.GPName == PluginBeingEdited.GPName)
                {
                    daPluginS3Location = avplugin.PluginS3Location;
                    PluginBeingEdited.PluginVersion = avplugin.PluginVersion;
                }
            }
            // String.Concat adds no separator, so PathTools.eTempDirectory() must return a path
            // that ends in one. For example <temp>\ plus Foo plus .zip gives <temp>\Foo.zip.
            string strdownloadedpath = string.Concat(PathTools.eTempDirectory(), daPluginName, ".zip");
            string strexportpath = GlobalTools.eInstalledPluginDirs;
            ProgressText = Strings.ProgressMessageInstall1;
            await Task.Delay(200);
            await Task.Delay(200);
            CanProcess(10);
            ProgressText = Strings.ProgressMessageInstall2;
            await Task.Delay(200);
            CanProcess(15);
            await Task.Delay(1000);
            CanProcess(20);
            try
            {
                // Download Plugin
                if (!File.Exists(strdownloadedpath))
                {
                    // A zip left in the temp directory from an earlier attempt is reused without
                    // downloading again. A download error is reported, and the existence check
                    // below decides whether to go on.
                    using (WebClient wc = new WebClient())
                    {
                        try
                        {
                            wc.DownloadFile(new System.Uri(daPluginS3Location), strdownloadedpath);
                        }
                        catch (Exception exception)
                        {
                            GlobalTools.eErrorHandler.WebsiteError(exception.Message);
                        }
                    }
                }
                if (!File.Exists(strdownloadedpath))
                {
                    // Keep the installed plugin when no new package was downloaded
                    ShowPluginInfoView = true;
                    ShowUpdatePluginView = false;
                    IsUnlocked = true;
                    return;
                }
                await Task.Delay(1000);
                CanProcess(10);
                await Task.Delay(1000);
                CanProcess(15);
                await Task.Delay(1000);
                CanProcess(20);
                await Task.Delay(1000);
                CanProcess(25);
                await Task.Delay(1000);
                CanProcess(30);
                ProgressText = Strings.ProgressMessageUpdate1;
                // The old entry is removed from the list and its folder is deleted before
                // extraction, because ExtractToDirectory does not overwrite and would fail on
                // files that are already present.
                string daFileRemove = Path.Combine(GlobalTools.eInstalledPluginDirs, daPluginName);
                InstalledPlugins.Remove(ESelectedGamePlugin);
                GPList.Refresh();
                try
                {
                    // Remove old Plugin
                    DeletePlugin(daFileRemove);
                }
                catch (IOException exception)
                {
                    GlobalTools.eErrorHandler.IOError(exception.Message, strexportpath);
                }
                await Task.Delay(1000);
                CanProcess(50);
                await Task.Delay(1000);
                CanProcess(55);
                await Task.Delay(1000);
                CanProcess(60);
                ProgressText = Strings.ProgressMessageUpdate2;
                await Task.Delay(1000);
                CanProcess(65);
                await Task.Delay(1000);
                CanProcess(70);
                try
                {
                    // Unpack Plugin
                    ZipFile.ExtractToDirectory(strdownloadedpath, strexportpath);
                }
                catch (IOException exception)
                {
                    GlobalTools.eErrorHandler.IOError(exception.Message, strexportpath);
                }
                ProgressText = Strings.ProgressMessageInstall4;
                await Task.Delay(1000);
                CanProcess(75);
                await Task.Delay(1000);
                CanProcess(80);
                await Task.Delay(1000);
                CanProcess(85);
                await Task.Delay(1000);
                CanProcess(90);
                await Task.Delay(1000);
                CanProcess(95);
                try
                {
                    // Delete Saved Plugin
                    File.Delete(strdownloadedpath);
                }
                catch (IOException exception)
                {
                    GlobalTools.eErrorHandler.IOError(exception.Message, strexportpath);
                }
                ProgressText = Strings.ProgressMessageUpdate3;
                await Task.Delay(1000);
                CanProcess(99);
                ShowPluginInfoView = true;
                ShowUpdatePluginView = false;
                IsUnlocked = true;
                // Reloads from disk and reselects the updated plugin by its name. After
                // UpdateGPDetails reruns, Ep1 is set again only if the versions still differ.
                InstalledPlugins.Clear();
                GetInstalledPluginData();
                GPList.SortDescriptions.Add(new SortDescription("GPName", ListSortDirection.Ascending));
                OnPropertyChanged(nameof(GPList));
                foreach (GPDetail plugin in InstalledPlugins)
                {
                    if (plugin.GPName == daPluginName)
                    {
                        GPList.MoveCurrentTo(plugin);
                        ESelectedGamePlugin = (GPDetail)GPList.CurrentItem;
                    }
                }
                UpdateGPDetails();
                // Saving E9 as Strings.Stringtrue turns off the online list fetch in the startup
                // tick from then on.
                GlobalTools.eSettingsFile.E9 = Strings.Stringtrue;
                GlobalTools.eSettingsFile.SaveESettings();
            }
            catch (IOException exception)
            {
                GlobalTools.eErrorHandler.IOError(exception.Message, daPluginName);
            }
        }
        /// <summary>
        /// Submits the selected plugin. After checking that the four form fields are filled, it
        /// writes the submission XML into the plugin folder, zips that folder to
        /// PathTools.eDirDestination(), uploads the zip to S3 under &lt;Name&gt;.zip unless that
        /// key exists, and deletes the XML again.
        /// </summary>
        async Task UploadToS3()
        {
            if (string.IsNullOrEmpty(EUserData.Handle))
            {
                ErrorMessage = Strings.ErrorMessageSubmitNoHandle;
                ShowErrorMessage = true;
            }
            else if (string.IsNullOrEmpty(EUserData.Email))
            {
                ErrorMessage = Strings.ErrorMessageSubmitNoEmail;
                ShowErrorMessage = true;
            }
            else if (string.IsNullOrEmpty(EUserData.MadeFor))
            {
                ErrorMessage = Strings.ErrorMessageSubmitNoMadeFor;
                ShowErrorMessage = true;
            }
            else if (string.IsNullOrEmpty(EUserData.PluginDescription))
            {
                ErrorMessage = Strings.ErrorMessageSubmitNoDescription;
                ShowErrorMessage = true;
            }
            else
            {
                ShowSubmitPluginBtns = false;
                ShowSubmitProgessView = true;
                ProgressText = Strings.ProgressMessageSubmit2;
                CanProcess(5);
                //Create Mode Xml
                string strpath = Path.Combine(PathTools.InstalledPluginsPath(), ESelectedGamePlugin.GPName, Strings.eXMLSubmitNodeName);
                // The submission file sits inside the plugin folder, so the zip made next contains
                // it. It is removed only at the very end.
                strpath += ".xml";
                ModeXmlPathtoWrite = strpath;
                SaveModeXml();
                await Task.Delay(1000);
                ProgressText = Strings.ProgressMessageSubmit3;
                CanProcess(55);
                //Zip Plugin
                string strdir = Path.Combine(PathTools.InstalledPluginsPath(), ESelectedGamePlugin.GPName);
                string strdlzippath = Path.Combine(PathTools.eDirDestination(), ESelectedGamePlugin.GPName + ".zip");
                // An existing zip at the destination stops the submission with an error and
                // returns to the info panel. The submission XML written above is left in place in
                // that case.
                if (!File.Exists(strdlzippath))
                {
                    try
                    {
                        ZipFile.CreateFromDirectory(strdir, strdlzippath, CompressionLevel.NoCompression, true);
                    }
                    catch (IOException exception)
                    {
                        GlobalTools.eErrorHandler.IOError(exception.Message, strdlzippath);
                    }
                }
                else
                {
                    GlobalTools.eErrorHandler.AccessError(Strings.ErrorMessagePluginDownloadExists, strdlzippath);
                    ShowSubmitPluginView = false;
                    ShowPluginInfoView = true;
                    IsUnlocked = true;
                    return;
                }
                await Task.Delay(100);
                ProgressText = Strings.ProgressMessageSubmit4;
                CanProcess(65);
                //Setup AWS
                string eAWSBucket = Strings.AWSBucket;
                // The credentials come from the machine's AWS profile or environment; the program holds none.
                var client = new AmazonS3Client(RegionEndpoint.USEast1);
                var strLocalFileToUpload = new FileInfo(strdlzippath);
                // String.Join with a single value returns that value unchanged, so the S3 key is
                // just Name.zip at the root of the bucket.
                string strsubpath = string.Join(@"\", ESelectedGamePlugin.GPName + ".zip");
                var strexportFile = new Amazon.S3.IO.S3FileInfo(client, eAWSBucket, strsubpath);
                ProgressText = Strings.ProgressMessageSubmit4;
                CanProcess(70);
                // An object already stored under that key is never replaced. An error dialog is
                // shown instead, and the method still goes on to close the submit screen.
                if (!strexportFile.Exists)
                {
                    using (Stream strwriteFile = strexportFile.Create())
                    {
                        // Copies the plugin zip file to S3
                        strLocalFileToUpload.OpenRead().CopyTo(strwriteFile);
                    }
                }
                else
                {
                    GlobalTools.eErrorHandler.GeneralError(Strings.ErrorMessagePluginUploadExists, Strings.UploadErrorTitle);
                }
                await Task.Delay(100);
                ProgressText = Strings.ProgressMessageSubmit4;
                CanProcess(99);
                ProgressText = Strings.ProgressMessageSubmit5;
                await Task.Delay(100);
                ShowSubmitPluginView = false;
                ShowPluginInfoView = true;
                IsUnlocked = true;
                try
                {
                    // Only the submission XML is removed here. The local zip at the destination
                    // stays, and the next submission of the same plugin is refused because of it.
                    File.Delete(ModeXmlPathtoWrite);
                }
                catch (IOException exception)
                {
                    GlobalTools.eErrorHandler.IOError(exception.Message, ModeXmlPathtoWrite);
                }
            }
        }
        /// <summary>
        /// Rebuilds InstalledPlugins by scanning every XML file under the plugins directory, at any
        /// depth. Callers clear the collection first, since this method only adds.
        /// </summary>
        public void GetInstalledPluginData()
        {
            var xmlSubDirectories = Directory.EnumerateFiles(GlobalTools.eInstalledPluginDirs, "*.xml", SearchOption.AllDirectories);
            foreach (string xmlFiles in xmlSubDirectories)
            {
                try
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.IgnoreWhitespace = true;
                    settings.IgnoreComments = true;
                    settings.CloseInput = true;
                    using (XmlReader oReader = XmlReader.Create(xmlFiles, settings))
                    {
                        while (oReader.Read())
                        {
                            if (oReader.IsStartElement())
                            {
                                // Any start element that carries the name attribute is treated as
                                // a plugin header, regardless of the element's own name.
                                if (oReader.MoveToAttribute(Strings.XMLAttributeName))
                                {
                                    string daPluginName = oReader.GetAttribute(Strings.XMLAttributeName);
                                    // The stored icon path is relative. For example Foo\Foo.png
                                    // becomes <plugins>\Foo\Foo.png. A missing icon attribute
                                    // makes Path.Combine throw ArgumentNullException, which the
                                    // ArgumentException filter below catches, and the rest of that
                                    // file is skipped.
                                    string daPluginIcon = Path.Combine(GlobalTools.eInstalledPluginDirs, oReader.GetAttribute(Strings.XMLAttributeIcon));
                                    string daModeName = oReader.GetAttribute(Strings.XMLAttributeMode);
                                    string daModeType = oReader.GetAttribute(Strings.XMLAttributeModeType);
                                    string daGPInstalled = oReader.GetAttribute(Strings.ePluginInstallData);
                                    string daGPVideo = oReader.GetAttribute(Strings.XMLAttributeVideo);
                                    string daGPDIP = oReader.GetAttribute(Strings.XMLAttributeDIP);
                                    string daGPAuthor = oReader.GetAttribute(Strings.XMLAttributeAuthor);
                                    string daGPVersion = oReader.GetAttribute(Strings.XMLAttributeVersion);
                                    string daGPDescription = oReader.GetAttribute(Strings.XMLAttributeDescription);
                                    string daGPSetup = oReader.GetAttribute(Strings.XMLAttributeSetup);
                                    string daGPEp1 = oReader.GetAttribute(Strings.XMLAttributeEp1);
                                    string daGPEp2 = oReader.GetAttribute(Strings.XMLAttributeEp2);
                                    string daGPEp3 = oReader.GetAttribute(Strings.XMLAttributeEp3);
                                    string daGPEp4 = oReader.GetAttribute(Strings.XMLAttributeEp4);
                                    string daGPEp5 = oReader.GetAttribute(Strings.XMLAttributeEp5);

                                    FirstLoaded = false;
                                    // Only headers marked installed with Strings.Stringtrue are
                                    // added. Submission XML and other files without that value
                                    // contribute nothing.
                                    if (Strings.Stringtrue.Equals(oReader.GetAttribute(Strings.ePluginInstalled)))
                                    {
                                        FirstLoaded = true;
                                        InstalledPlugins.Add(new GPDetail(daPluginName, daPluginIcon, daModeName, daModeType, daGPInstalled, FirstLoaded, daGPVideo, daGPDIP, daGPAuthor, daGPVersion, daGPDescription, daGPSetup, daGPEp1, daGPEp2, daGPEp3, daGPEp4, daGPEp5));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exception) when (exception is IOException || exception is XmlException || exception is ArgumentException)
                {
                    // Malformed XML, a read error or a bad attribute is reported per file, and the
                    // scan continues with the next file.
                    GlobalTools.eErrorHandler.IOError(exception.Message, xmlFiles);
                }
            }
        }
        /// <summary>
        /// Leaves only plugins that are not yet installed in AvailablePlugins, matching on exact
        /// GPName. It then sets PluginsAvailable to whether any are left.
        /// </summary>
        void RemoveInstalledPlugins()
        {
            List<IPDetail> PluginsToRemove = new List<IPDetail>();
            foreach (GPDetail plugin in InstalledPlugins)
            {
                foreach (IPDetail avplugin in AvailablePlugins)
                {
                    if (avplugin.GPName == plugin.GPName)
                    {
                        PluginsToRemove.Add(avplugin);
                    }
                }
            }
            // Matches are collected first and removed afterwards, because removing from
            // AvailablePlugins while the inner foreach enumerates it would throw
            // InvalidOperationException.
            foreach (var plugin in PluginsToRemove)
            {
                AvailablePlugins.Remove(plugin);
            }
            if (AvailablePlugins.Count >= 1)
            {
                PluginsAvailable = true;
            }
            else
            {
                PluginsAvailable = false;
            }
        }
        /// <summary>
        /// Sets the bar to the given percentage. The name suggests a comparison, but the value is
        /// assigned directly.
        /// </summary>
        void CanProcess(int percenttobeat)
        {
            InstallerProgress = percenttobeat;
        }
        /// <summary>
        /// Installs the library selection. It downloads the zip to the temp directory unless one is
        /// already there, extracts it into the plugins root, deletes the zip, reloads and selects
        /// the new plugin, and returns to the installed screen.
        /// </summary>
        async Task InstallSelectedPlugin()
        {
            ShowProgessSubView = true;
            ShowInstallButtonsSubView = false;
            string daPluginName = ESelectedAvailablePlugin.GPName;
            string daPluginS3Location = ESelectedAvailablePlugin.PluginS3Location;
            // Uses the same <temp>\Name.zip layout as UpdateSelectedPlugin, so it needs the same
            // trailing separator from PathTools.eTempDirectory().
            string strdownloadedpath = string.Concat(PathTools.eTempDirectory(), daPluginName, ".zip");
            string strexportpath = GlobalTools.eInstalledPluginDirs;
            try
            {
                ProgressText = Strings.ProgressMessageInstall1;
                await Task.Delay(200);
                await Task.Delay(200);
                CanProcess(10);
                ProgressText = Strings.ProgressMessageInstall2;
                await Task.Delay(200);
                CanProcess(15);
                await Task.Delay(1000);
                CanProcess(20);
                // Download Plugin
                if (!File.Exists(strdownloadedpath))
                {
                    // Downloads the plugin zip file
                    using (WebClient wc = new WebClient())
                    {
                        try
                        {
                            wc.DownloadFile(new System.Uri(daPluginS3Location), strdownloadedpath);
                        }
                        catch (Exception exception)
                        {
                            GlobalTools.eErrorHandler.WebsiteError(exception.Message);
                        }
                    }
                }
                await Task.Delay(800);
                CanProcess(25);
                await Task.Delay(800);
                CanProcess(30);
                // If the download failed, ExtractToDirectory throws FileNotFoundException, an
                // IOException that is reported here. The method then continues through the
                // remaining steps.
                try
                {
                    // Unpack Plugin
                    ZipFile.ExtractToDirectory(strdownloadedpath, strexportpath);
                }
                catch (IOException exception)
                {
                    GlobalTools.eErrorHandler.IOError(exception.Message, strexportpath);
                }
                ProgressText = Strings.ProgressMessageInstall3;
                await Task.Delay(500);
                CanProcess(50);
                await Task.Delay(500);
                CanProcess(55);
                await Task.Delay(500);
                CanProcess(60);
                try
                {
                    // Delete Saved Plugin
                    File.Delete(strdownloadedpath);
                }
                catch (IOException exception)
                {
                    GlobalTools.eErrorHandler.IOError(exception.Message, strexportpath);
                }
                await Task.Delay(100);
                CanProcess(65);
                await Task.Delay(100);
                CanProcess(70);
                ProgressText = Strings.ProgressMessageInstall4;
                await Task.Delay(500);
                CanProcess(75);
                await Task.Delay(100);
                CanProcess(80);
                await Task.Delay(100);
                CanProcess(85);
                await Task.Delay(100);
                CanProcess(90);
                await Task.Delay(100);
                CanProcess(95);
                ProgressText = Strings.ProgressMessageInstall5;
                await Task.Delay(500);
                CanProcess(99);
                // The new plugin appears in the list only if its extracted XML is marked
                // installed. It is then selected by the name it had in the remote list.
                InstalledPlugins.Clear();
                GetInstalledPluginData();
                GPList.SortDescriptions.Add(new SortDescription("GPName", ListSortDirection.Ascending));
                OnPropertyChanged(nameof(GPList));
                foreach (GPDetail plugin in InstalledPlugins)
                {
                    if (plugin.GPName == daPluginName)
                    {
                        GPList.MoveCurrentTo(plugin);
                        ESelectedGamePlugin = (GPDetail)GPList.CurrentItem;
                    }
                }
                ShowAvailablePluginsView = false;
                ShowAvailablePluginsSubView = false;
                ShowInstalledPluginsView = true;
                ShowPluginInfoView = true;
                IsUnlocked = true;
                // Clearing the remote list means that opening the library again fetches a fresh
                // copy.
                AvailablePlugins.Clear();
            }
            catch (IOException exception)
            {
                GlobalTools.eErrorHandler.IOError(exception.Message, daPluginName);
            }
        }
        /// <summary>
        /// Delegates to GlobalTools.DocsSite.
        /// </summary>
        void LaunchDocs()
        {
            GlobalTools.DocsSite();
        }
        /// <summary>
        /// Writes the selected plugin to the active-mode file, waits 200 ms and then hands over to
        /// GlobalTools.NavigateToDesigner. With no selection only the help text changes.
        /// </summary>
        async Task NavtoDesigner()
        {
            if (ESelectedGamePlugin != null)
            {
                if (CheckifAppIsOpen() != true)
                {
                    data.SaveNewModeXml(ESelectedGamePlugin, PathTools.ActiveModeXmlPath());
                    await Task.Delay(200);
                    GlobalTools.NavigateToDesigner();
                }
            }
            else
            {
                this.HelpContent = Strings.HelpContentNoPluginSelected;
            }
        }
        /// <summary>
        /// The same save, pause and navigate sequence as NavtoDesigner, ending in
        /// GlobalTools.NavigateToDaltevia.
        /// </summary>
        public async Task NavtoDaltevia()
        {
            if (ESelectedGamePlugin != null)
            {
                if (CheckifAppIsOpen() != true)
                {
                    data.SaveNewModeXml(ESelectedGamePlugin, PathTools.ActiveModeXmlPath());
                    await Task.Delay(200);
                    GlobalTools.NavigateToDaltevia();
                }
            }
            else
            {
                this.HelpContent = Strings.HelpContentNoPluginSelected;
            }
        }
        /// <summary>
        /// Navigates without writing the active-mode file, after a 10 ms pause.
        /// </summary>
        public async Task NavBackToDaltevia()
        {
            if (CheckifAppIsOpen() != true)
            {
                await Task.Delay(10);
                GlobalTools.NavigateToDaltevia();
            }
        }
        /// <summary>
        /// Returns true when any installed plugin has the given name, ignoring case with ordinal
        /// comparison. Foo and FOO therefore clash, while an empty list returns false.
        /// </summary>
        public bool CheckDuplicatePluginName(string daPluginName)
        {
            foreach (GPDetail plugin in InstalledPlugins)
            {
                if (plugin.GPName.Equals(daPluginName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Copies every field of the selection into a new GPDetail held in PluginBeingEdited.
        /// Screen edits then change only the copy until Confirm, and Cancel can drop it. Each value
        /// is passed back in the position it was read from, whatever the local names say.
        /// </summary>
        void PluginBeingSet()
        {
            string strPluginName = ESelectedGamePlugin.GPName;
            string strPluginIcon = ESelectedGamePlugin.GPIcon;
            string strModeName = ESelectedGamePlugin.ModeName;
            string strModeType = ESelectedGamePlugin.ModeType;
            string strLinkedTo = ESelectedGamePlugin.LinkedTo;
            string strInstalled = ESelectedGamePlugin.GPVideo;
            string strInstalledDate = ESelectedGamePlugin.DIP;
            string strPluginAuthor = ESelectedGamePlugin.EID;
            string strPluginVersion = ESelectedGamePlugin.PluginVersion;
            string strPluginDescription = ESelectedGamePlugin.PluginDescription;
            string strPluginSetup = ESelectedGamePlugin.PluginSetup;
            string strEp1 = ESelectedGamePlugin.Ep1;
            string strEp2 = ESelectedGamePlugin.Ep2;
            string strEp3 = ESelectedGamePlugin.Ep3;
            string strEp4 = ESelectedGamePlugin.Ep4;
            string strEp5 = ESelectedGamePlugin.Ep5;

            PluginBeingEdited = new GPDetail(strPluginName, strPluginIcon, strModeName, strModeType, strLinkedTo, FirstLoaded, strInstalled, strInstalledDate, strPluginAuthor, strPluginVersion, strPluginDescription, strPluginSetup, strEp1, strEp2, strEp3, strEp4, strEp5);
        }
        /// <summary>
        /// The reverse of PluginBeingSet: it builds a new selection from the working copy. That
        /// object is not in InstalledPlugins, so callers reload the list afterwards.
        /// </summary>
        void UpdateGPDetail()
        {
            string strPluginName = PluginBeingEdited.GPName;
            string strPluginIcon = PluginBeingEdited.GPIcon;
            string strModeName = PluginBeingEdited.ModeName;
            string strModeType = PluginBeingEdited.ModeType;
            string strLinkedTo = PluginBeingEdited.LinkedTo;
            string strInstalled = PluginBeingEdited.GPVideo;
            string strInstalledDate = PluginBeingEdited.DIP;
            string strPluginAuthor = PluginBeingEdited.EID;
            string strPluginVersion = PluginBeingEdited.PluginVersion;
            string strPluginDescription = PluginBeingEdited.PluginDescription;
            string strPluginSetup = PluginBeingEdited.PluginSetup;
            string strEp1 = PluginBeingEdited.Ep1;
            string strEp2 = PluginBeingEdited.Ep2;
            string strEp3 = PluginBeingEdited.Ep3;
            string strEp4 = PluginBeingEdited.Ep4;
            string strEp5 = PluginBeingEdited.Ep5;

            ESelectedGamePlugin = new GPDetail(strPluginName, strPluginIcon, strModeName, strModeType, strLinkedTo, FirstLoaded, strInstalled, strInstalledDate, strPluginAuthor, strPluginVersion, strPluginDescription, strPluginSetup, strEp1, strEp2, strEp3, strEp4, strEp5);
        }
        /// <summary>
        /// Starts the new-plugin working copy with empty fields, except for the default icon path
        /// and Strings.DefaultPluginVersion.
        /// </summary>
        void NewPluginBeingSet()
        {
            string strPluginName = string.Empty;
            string strPluginIcon = PathTools.StringPluginIconPath();
            string strModeName = string.Empty;
            string strModeType = string.Empty;
            string strLinkedTo = string.Empty;
            string strInstalled = string.Empty;
            string strInstalledDate = string.Empty;
            string strPluginAuthor = string.Empty;
            string strPluginVersion = Strings.DefaultPluginVersion;
            string strPluginDescription = string.Empty;
            string strPluginSetup = string.Empty;
            string strEp1 = string.Empty;
            string strEp2 = string.Empty;
            string strEp3 = string.Empty;
            string strEp4 = string.Empty;
            string strEp5 = string.Empty;

            PluginBeingEdited = new GPDetail(strPluginName, strPluginIcon, strModeName, strModeType, strLinkedTo, FirstLoaded, strInstalled, strInstalledDate, strPluginAuthor, strPluginVersion, strPluginDescription, strPluginSetup, strEp1, strEp2, strEp3, strEp4, strEp5);
        }
        /// <summary>
        /// Writes a text file to the desktop with the plugin name, the description and the setup
        /// text, separated by headers and blank lines. It then opens the file with its associated
        /// program. An existing file of the same name is overwritten.
        /// </summary>
        public void PrintCmdList()
        {
            HelpContent = string.Format(Strings.HelpContentCopyPluginCmds);
            var fileContents = new List<string>();
            // On an empty list, Insert at 0 and then at 1 has the same effect as two Adds, so the
            // name comes first and a blank line second.
            fileContents.Insert(0, ESelectedGamePlugin.GPName);
            fileContents.Insert(1, string.Empty);
            fileContents.Add(Strings.CmdListDescriptionHeader);
            fileContents.Add(string.Empty);
            fileContents.Add(ESelectedGamePlugin.PluginDescription);
            fileContents.Add(string.Empty);
            fileContents.Add(Strings.CmdListSetupHeader);
            fileContents.Add(string.Empty);
            fileContents.Add(ESelectedGamePlugin.PluginSetup);
            // The file name joins the plugin name, Strings.eXMLSubmitSubName and
            // Strings.CmdListFileExt with no separators between them.
            FileNametoPrint = String.Join(string.Empty, ESelectedGamePlugin.GPName, Strings.eXMLSubmitSubName);
            this.FileNametoPrint += Strings.CmdListFileExt;
            string eDesktopFile = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string strcmdListPath = Path.Combine(eDesktopFile, FileNametoPrint);
            try
            {
                File.WriteAllLines(strcmdListPath, fileContents);
            }
            catch (IOException exception)
            {
                GlobalTools.eErrorHandler.GeneralError(exception.Message, Strings.MessageIDCmdListFile);
            }
            // The open step runs even when the write above failed and was reported.
            OpenCmdList(strcmdListPath);
        }
        /// <summary>
        /// UseShellExecute opens the file with whatever program the shell associates with its
        /// extension. ErrorDialog asks the shell to show its own dialog if that fails.
        /// </summary>
        void OpenCmdList(string strcmdListPath)
        {
            try
            {
                Process cmdListLoader = new Process();
                cmdListLoader.StartInfo.FileName = strcmdListPath;
                cmdListLoader.StartInfo.UseShellExecute = true;
                cmdListLoader.StartInfo.ErrorDialog = true;
                cmdListLoader.Start();
            }
            catch (IOException exception)
            {
                GlobalTools.eErrorHandler.GeneralError(exception.Message, Strings.MessageIDCmdListFile);
            }
        }
        /// <summary>
        /// Clears the search text and refreshes the current view. Any search filter still on that
        /// view then passes every item, because an empty SearchText matches everything.
        /// </summary>
        void RefreshSearch()
        {
            SearchText = string.Empty;
            ShowPluginSearch = true;
            ShowNoMatch = false;
            InstallablePluginsList.Refresh();
        }
        /// <summary>
        /// Resets the search: it turns the official toggle off, clears the text, and installs a
        /// fresh view filtered on name, description and author. With the text empty that filter
        /// lets every item through.
        /// </summary>
        void SearchReFilter()
        {
            if (toggleOfficialPlugins == true)
            {
                OfficialPluginToggle = false;
            }
            SearchText = string.Empty;
            InstallablePluginsList.Refresh();
            InstallablePluginsList = new CollectionViewSource { Source = AvailablePlugins }.View;
            OnPropertyChanged(nameof(InstallablePluginsList));
            InstallablePluginsList.Filter = i =>
            {
                return DalteviaSearchReFilter(i);
            };
            ShowSearchBtn = true;
            ShowResearchBtn = false;
        }
        /// <summary>
        /// Does nothing for empty text. Otherwise it replaces the view with one filtered on name
        /// and description, and when nothing matches it swaps the list for the no-match panel.
        /// </summary>
        void SearchFilter()
        {
            if (!string.IsNullOrEmpty(SearchText))
            {
                if (toggleOfficialPlugins == true)
                {
                    OfficialPluginToggle = false;
                }
                ShowSearchBtn = false;
                ShowResearchBtn = true;
                InstallablePluginsList = new CollectionViewSource { Source = AvailablePlugins }.View;
                OnPropertyChanged(nameof(InstallablePluginsList));
                InstallablePluginsList.Filter = i =>
                {
                    return DalteviaSearchFilter(i);
                };
                // IsEmpty is read right after Filter is assigned, and setting Filter refreshes the
                // view, so it reflects the new text.
                if (InstallablePluginsList.IsEmpty)
                {
                    ShowPluginSearch = false;
                    ShowNoMatch = true;
                }
            }
        }
        /// <summary>
        /// Matches the search text anywhere in the name, the description or the author, ignoring
        /// case. For example "rac" matches a name such as Racer.
        /// </summary>
        bool DalteviaSearchReFilter(object obj) => (obj as IPDetail).GPName.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                                                    (obj as IPDetail).PluginDescription.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                                                    (obj as IPDetail).Author.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// The same substring match as the re-filter, but over the name and description only.
        /// </summary>
        bool DalteviaSearchFilter(object obj) => (obj as IPDetail).GPName.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                                                    (obj as IPDetail).PluginDescription.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// Re-sorts the installed view by name and selects the entry whose name equals the working
        /// copy's. DeferRefresh holds back the view's refresh until the using block ends.
        /// </summary>
        public void RefreshAfterChange()
        {
            // Refresh the View
            using (GPList.DeferRefresh())
            {
                GPList.SortDescriptions.Add(new SortDescription("GPName", ListSortDirection.Ascending));
                OnPropertyChanged(nameof(GPList));
            }
            foreach (GPDetail plugin in InstalledPlugins)
            {
                if (plugin.GPName == PluginBeingEdited.GPName)
                {
                    GPList.MoveCurrentTo(plugin);
                    ESelectedGamePlugin = (GPDetail)GPList.CurrentItem;
                }
            }
        }
        /// <summary>
        /// Replaces ModeTypes with a new collection and raises its change notification. Existing
        /// views over the old collection do not follow the new one.
        /// </summary>
        public void LoadModeTypes(IEnumerable<ModeModel> eModeTypes)
        {
            ModeTypes = new ObservableCollection<ModeModel>(eModeTypes);
            OnPropertyChanged(nameof(ModeTypes));
        }
        /// <summary>
        /// Builds one ModeModel per daModeTypes name, in declaration order: Character, Vehicle,
        /// Interface and Misc, four items in all.
        /// </summary>
        public List<ModeModel> GetModeTypesList()
        {
            List<ModeModel> items = new List<ModeModel>();

            foreach (var itemName in Enum.GetNames(typeof(daModeTypes)))
            {
                ModeModel item = new ModeModel();
                item.ModeType = itemName;
                items.Add(item);
            }

            return items;
        }
        /// <summary>
        /// Scans the running processes for two names kept in Strings. For each match it shows an
        /// already-loaded message and ends that process. It returns true if any matched, so the
        /// calling command stops for this click and has to be run again.
        /// </summary>
        private bool CheckifAppIsOpen()
        {
            bool daAppIsOpen = false;
            Process[] processes = Process.GetProcesses();

            foreach (Process process in processes)
            {
                if (process.ProcessName == Strings.ToggleServiceName)
                {
                    GlobalTools.eErrorHandler.AlreadyLoadedError(Strings.ApptoOpenError, Strings.AppNameUMME, Strings.CloseAppBeforeChanges);
                    // The process is ended right after the message is shown, and the scan
                    // continues, so both named programs are ended if both are running.
                    process.Kill();
                    daAppIsOpen = true;
                }
                if (process.ProcessName == Strings.DalteviaServiceName)
                {
                    GlobalTools.eErrorHandler.AlreadyLoadedError(Strings.ApptoOpenError, Strings.AppNameUM, Strings.CloseDalteviaBeforeChanges);
                    process.Kill();
                    daAppIsOpen = true;
                }
            }

            if (daAppIsOpen)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
