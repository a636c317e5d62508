/*
 * Exposes the view model's data lists and its command objects as public properties for views to
 * bind to. Each collection property reads and writes a private backing field, and its setter only
 * swaps the stored reference. The command properties have private setters, so only code inside
 * PluginDesignerViewModel can assign them, while views and other callers can only read them. Some
 * commands are typed as SimpleWPF's IAsyncCommand and the rest as plain ICommand, so callers reach
 * the two groups through different interface types.
 */
using NAudio.CoreAudioApi;
using NAudio.Wave;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Management;
using System.Speech.Synthesis;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using PluginDesigner.Models;
using SharpDX.DirectInput;
using SharpDX.XInput;
using SimpleWPF.Input;
using SimpleWPF.ViewModels;
using Timer = System.Threading.Timer;
using System.IO.Compression;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Four of these lists hold the same element type: InstalledPlugins, GPDetails, Modes and
        /// CmdSets all hold GPDetail, so one GPDetail object can sit in several of them. The
        /// properties themselves neither copy nor filter items.
        /// </summary>
        public ObservableCollection<GPDetail> InstalledPlugins
        {
            get => _installedPlugins;
            set
            {
                // Only the reference is stored. No PropertyChanged is raised from here, and the
                // old collection is neither cleared nor copied, so anything still holding the
                // previous instance keeps it unchanged. Adds and removes on the current instance
                // still reach the view through ObservableCollection's own CollectionChanged event.
                _installedPlugins = value;
            }
        }
        /// <summary>
        /// TempECommands holds the same ECommand type, so items can be passed between the two lists
        /// without conversion.
        /// </summary>
        public ObservableCollection<ECommand> ECommands
        {
            get => _eCommands;
            set
            {
                // Assigning null is accepted as is. The getter then returns null, so a caller
                // running foreach over ECommands would throw NullReferenceException.
                _eCommands = value;
            }
        }
        public ObservableCollection<GPDetail> GPDetails
        {
            get => _gpDetails;
            set
            {
                _gpDetails = value;
            }
        }
        /// <summary>
        /// ModeTypes holds ModeModel items, unlike Modes, which holds GPDetail. Code moving data
        /// between the two must convert it.
        /// </summary>
        public ObservableCollection<ModeModel> ModeTypes
        {
            get => _modeTypes;
            set
            {
                _modeTypes = value;
            }
        }
        public ObservableCollection<GPDetail> Modes
        {
            get => _modes;
            set
            {
                _modes = value;
            }
        }
        public ObservableCollection<GPDetail> CmdSets
        {
            get => _cmdSets;
            set
            {
                _cmdSets = value;
            }
        }
        public ObservableCollection<Category> ECategories
        {
            get => _eCategories;
            set
            {
                _eCategories = value;
            }
        }
        public ObservableCollection<Category> SelectedModeECategories
        {
            get => _selectedModeECategories;
            set
            {
                // Replacing this list leaves ECategories untouched. The two stay independent
                // instances unless code assigns the same reference to both.
                _selectedModeECategories = value;
            }
        }
        public ObservableCollection<ECommand> TempECommands
        {
            get => _tempECommands;
            set
            {
                _tempECommands = value;
            }
        }
        /// <summary>
        /// This is an auto-property with no separate backing field. It starts as null until class
        /// code assigns it, and its items are SharpDX DirectInput Joystick objects rather than
        /// XInput controllers.
        /// </summary>
        public ObservableCollection<Joystick> GameControllers { get; private set; }
        /// <summary>
        /// Every command property from here to the end uses a private setter, so each one is
        /// assigned from inside the class. Bindings and outside callers can read these commands but
        /// never replace them.
        /// </summary>
        public ICommand StartRecordXboxCommand { get; private set; }
        public ICommand StopRecordXboxCommand { get; private set; }
        public ICommand StartRecordJoystickCommand { get; private set; }
        public ICommand StopRecordJoystickCommand { get; private set; }
        public ICommand BrowseForImportCommand { get; private set; }
        /// <summary>
        /// BrowseForExportCommand is an IAsyncCommand while BrowseForImportCommand is a plain
        /// ICommand, so code handling both must refer to them through different interface types.
        /// </summary>
        public IAsyncCommand BrowseForExportCommand { get; private set; }
        public ICommand CancelImportExportCommand { get; private set; }
        public ICommand ExportCommandSetCommand { get; private set; }
        public ICommand ImportCommandSetCommand { get; private set; }
        public ICommand CancelDeleteModeCommand { get; private set; }
        public ICommand ShowMouseTypeTogglesCommand { get; private set; }
        public ICommand EditKeyCommand { get; private set; }
        public ICommand StopRecordKeyCommand { get; private set; }
        public ICommand SearchFilterCommand { get; private set; }
        public IAsyncCommand RemoveCmdsFilterCommand { get; private set; }
        public IAsyncCommand ShowCommandSetOptionsCommand { get; private set; }
        public IAsyncCommand NewLoadAppCommand { get; private set; }
        public IAsyncCommand NewLaunchWebsiteCommand { get; private set; }
        public ICommand LaunchDocsCommand { get; private set; }
        public ICommand ShowCategoriesCommand { get; private set; }
        public ICommand NewAudioFileCommand { get; private set; }
        public ICommand AddAnotherSimCommand { get; private set; }
        public IAsyncCommand NewDuplicateCmdCommand { get; private set; }
        public ICommand ResetSimCmdListCommand { get; private set; }
        public IAsyncCommand NewCopyCmdToModeCommand { get; private set; }
        /// <summary>
        /// NewCopyCmdToModeCommand and CopyCmdtoModeCommand differ in the casing of To. Binding
        /// paths match property names by exact case, so a path must use the spelling declared here.
        /// </summary>
        public IAsyncCommand CopyCmdtoModeCommand { get; private set; }
        public IAsyncCommand NewDeleteModeCommand { get; private set; }
        public ICommand DeleteModeCommand { get; private set; }
        public ICommand AddLoadPluginCommand { get; private set; }
        public ICommand BrowseImageCommand { get; private set; }
        public IAsyncCommand NewLoadPluginCommand { get; private set; }
        public IAsyncCommand SaveEditModeNameCommand { get; private set; }
        public IAsyncCommand NewChangeToCommand { get; private set; }
        public IAsyncCommand NewExcCmdCommand { get; private set; }
        public IAsyncCommand SaveDesignerProgressCommand { get; private set; }
        public ICommand CancelNewModeCommand { get; private set; }
        /// <summary>
        /// Twelve adjusters follow, in six Increase/Decrease pairs. Each is its own property, so a
        /// view binds every button separately, and renaming one breaks only that binding.
        /// </summary>
        public ICommand IncreaseXScaleCommand { get; private set; }
        public ICommand DecreaseXScaleCommand { get; private set; }
        public ICommand IncreaseYScaleCommand { get; private set; }
        public ICommand DecreaseYScaleCommand { get; private set; }
        public ICommand IncreaseXScaleEndCommand { get; private set; }
        public ICommand DecreaseXScaleEndCommand { get; private set; }
        public ICommand IncreaseYScaleEndCommand { get; private set; }
        public ICommand DecreaseYScaleEndCommand { get; private set; }
        public ICommand IncreaseXCommand { get; private set; }
        public ICommand IncreaseYCommand { get; private set; }
        public ICommand DecreaseXCommand { get; private set; }
        public ICommand DecreaseYCommand { get; private set; }
        public IAsyncCommand NavToDalteviaCommand { get; private set; }
        public IAsyncCommand OpenPluginManagerCommand { get; private set; }
        public ICommand RecordMouseBtnCommand { get; private set; }
        public ICommand StopRecordMouseBtnCommand { get; private set; }
        public IAsyncCommand NewDuplicateModeCommand { get; private set; }
        public ICommand CancelDuplicateModeCommand { get; private set; }
        public ICommand DuplicateModeCommand { get; private set; }
        public ICommand SaveModeTypeCommand { get; private set; }
        public IAsyncCommand NewModeCommand { get; private set; }
        public IAsyncCommand SaveNewModeCommand { get; private set; }
        public ICommand LoadModeCommand { get; private set; }
        public ICommand CancelEditModeNameCommand { get; private set; }
        public ICommand CancelLoadModeCommand { get; private set; }
        public ICommand FilterbyModeTypeToLoadCommand { get; private set; }
        public IAsyncCommand NewLoadModeCommand { get; private set; }
        public ICommand HideCmdHelpCommand { get; private set; }
        public ICommand ShowCmdHelpCommand { get; private set; }
        public ICommand ResetCmdListCommand { get; private set; }
        public ICommand FilterCmdListByCatCommand { get; private set; }
        public ICommand FilterbySimCommand { get; private set; }
        public IAsyncCommand NewEditModeNameCommand { get; private set; }
        public ICommand EditNotesCommand { get; private set; }
        public ICommand SaveNotesCommand { get; private set; }
        /// <summary>
        /// Seven more Increase/Decrease pairs run through DecreaseMiniRepeatCommand, all plain
        /// ICommand. A new adjuster added here would follow the same pairing and private-setter
        /// pattern.
        /// </summary>
        public ICommand IncreaseHoldBetweenCommand { get; private set; }
        public ICommand DecreaseHoldBetweenCommand { get; private set; }
        public ICommand IncreaseHoldBeforeCommand { get; private set; }
        public ICommand DecreaseHoldBeforeCommand { get; private set; }
        public ICommand IncreaseHoldAfterCommand { get; private set; }
        public ICommand DecreaseHoldAfterCommand { get; private set; }
        public ICommand IncreaseRepeatCommand { get; private set; }
        public ICommand DecreaseRepeatCommand { get; private set; }
        public ICommand IncreaseScrollCommand { get; private set; }
        public ICommand DecreaseScrollCommand { get; private set; }
        public ICommand IncreaseMiniHoldBetweenCommand { get; private set; }
        public ICommand DecreaseMiniHoldBetweenCommand { get; private set; }
        public ICommand IncreaseMiniRepeatCommand { get; private set; }
        public ICommand DecreaseMiniRepeatCommand { get; private set; }
        /// <summary>
        /// The action commands form one group. Only SaveActionEditCommand and CancelActionCommand
        /// are named as a pair; the rest each act alone.
        /// </summary>
        public ICommand DuplicateActionCommand { get; private set; }
        public ICommand DeleteActionCommand { get; private set; }
        public ICommand EditActionCommand { get; private set; }
        public ICommand NewActionCommand { get; private set; }
        public ICommand SaveActionEditCommand { get; private set; }
        public ICommand CancelActionCommand { get; private set; }
        public ICommand MoveActionUpCommand { get; private set; }
        public ICommand MoveActionDownCommand { get; private set; }
        public ICommand AddExecuteCmdCommand { get; private set; }
        public ICommand DeleteSimCmdCommand { get; private set; }
        public ICommand AddSimCmdCommand { get; private set; }
        public ICommand EditSimCmdCommand { get; private set; }
        public ICommand SaveSimCmdCommand { get; private set; }
        public ICommand CancelSimCmdCommand { get; private set; }
        public ICommand NewSimCmdCommand { get; private set; }
        public ICommand EditReverseCmdCommand { get; private set; }
        /// <summary>
        /// Within the reverse-command set, only AddReverseCmdCommand and NewReverseCmdCommand are
        /// IAsyncCommand. Edit, Save, Delete and Cancel are plain ICommand, so changing one group's
        /// type changes how callers must invoke it.
        /// </summary>
        public IAsyncCommand AddReverseCmdCommand { get; private set; }
        public IAsyncCommand NewReverseCmdCommand { get; private set; }
        public ICommand SaveReverseCmdCommand { get; private set; }
        public ICommand DeleteReverseCmdCommand { get; private set; }
        public ICommand CancelReverseCmdCommand { get; private set; }
        /// <summary>
        /// Like every command property here, this starts as null until code in the class assigns
        /// it. A WPF Button whose Command is null stays clickable but runs no command.
        /// </summary>
        public ICommand BrowseForRevMp3Command { get; private set; }
        public ICommand BrowseForOppRevMp3Command { get; private set; }
    }
}
