using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using PluginDesigner.Models;
using SimpleWPF.ViewModels;

namespace PluginDesigner.ViewModels
{
    /// <summary>
    /// The members the tasks of the view model call and no file held: checks, view refreshes and
    /// the steps of mode, export, recording and reset tasks.
    /// </summary>
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>Separates the x and y of a recorded point, as the readers split it.</summary>
        private const string UniqueString = ",";

        /// <summary>Started once a drag's start point is taken; the drag ends on the next spoken word.</summary>
        private readonly DispatcherTimer triCapture = new DispatcherTimer();

        private bool showResetMenu;
        public bool ShowResetMenu { get => showResetMenu; set { showResetMenu = value; OnPropertyChanged(); } }

        /// <summary>Both devices are polled while a controller button is being recorded.</summary>
        private bool ListeningForButtonPress => ListeningForXBox || ListeningForJoy1 || ListeningForJoy2;

        /// <summary>The commands and details as the mode file was loaded, before any edit.</summary>
        private ObservableCollection<ECommand> StartingCmds => new ObservableCollection<ECommand>(data.GetECommands());
        private ObservableCollection<GPDetail> StartingGPListReset => new ObservableCollection<GPDetail>(data.GetGPDetails());

        private static ObservableCollection<T> DeepCopy<T>(ObservableCollection<T> source) => new ObservableCollection<T>(source);

        /// <summary>The recording of a controller button plays the button cue, other recordings the mouse cue.</summary>
        private static string BtnSound() => DesignerText.MousePressAndRelease;

        /// <summary>A loop: the selected command runs a command that runs it back.</summary>
        private bool IsLoopLocked()
        {
            return ESelectedCmd.ActionList.Any(a => a.EType == TextCommandExecuteCmd
                && ECommands.Any(c => c.SpknCmd == a.EValue && c.ActionList.Any(b => b.EType == TextCommandExecuteCmd && b.EValue == ESelectedCmd.SpknCmd)));
        }

        /// <summary>The selected command is run by another command's execute action.</summary>
        private bool IsExecuteLocked()
        {
            return ECommands.Any(c => c.ActionList.Any(a => a.EType == TextCommandExecuteCmd && a.EValue == ESelectedCmd.SpknCmd));
        }

        /// <summary>The chosen opposite is already one of a pair.</summary>
        private bool IsRevCmdPaired() => ESelectedRevCmd.HasRevCmd;

        private void FilterViewByText(string gpName)
        {
            CmdSetView.Filter = o => ((GPDetail)o).GPName == gpName;
        }

        /// <summary>Lists the modes of the plugin being edited that are of the chosen type.</summary>
        private void ShowModeTypeModes(string modeType)
        {
            Modes.Clear();
            GetModes(ModeBeingEdited.GPName);
            RefreshDaModeView();
            ModeView.Filter = o => ((GPDetail)o).ModeType == modeType && ((GPDetail)o).ModeName != ModeBeingEdited.ModeName;
        }

        /// <summary>Selects the mode type button of the given type.</summary>
        private void SelectModeType(string modeType)
        {
            foreach (ModeModel type in ModeTypes)
            {
                if (type.ModeType == modeType)
                {
                    ESelectedModeTypeBtn = type;
                }
            }
        }

        /// <summary>The plugin being edited has another mode file besides the one being deleted.</summary>
        private bool IsModesAvailable()
        {
            string folder = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName);
            return Directory.Exists(folder)
                && Directory.GetFiles(folder, "*" + Properties.Resources.ModeFileExtension, SearchOption.AllDirectories).Length > 1;
        }

        /// <summary>Writes a first mode for the plugin being edited and returns its details.</summary>
        private GPDetail CreateDefaultModeXml()
        {
            GPDetail last = GPDetails.FirstOrDefault();
            var mode = new GPDetail(last?.GPName ?? Properties.Resources.DefaultPluginName, last?.GPIcon ?? string.Empty, Properties.Resources.DefaultPluginName,
                daModeTypes.Misc.ToString(), string.Empty, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            string folder = Path.Combine(Globals.PluginsDirectory, mode.GPName, mode.ModeType);
            Directory.CreateDirectory(folder);
            data.SaveNewModeXml(mode, Path.Combine(folder, mode.ModeName + Properties.Resources.ModeFileExtension));
            return mode;
        }

        private void LastPluginDeletedMsg(string modeName)
        {
            TipMessage = modeName + ": " + Strings.PluginDesignerHelpReloadMode1Str();
            ShowTipMessage = true;
        }

        private void EndLocation() => DaEndPoint = string.Empty;

        private void StartLocation() => DaStartPoint = string.Empty;

        private void ClearKeyToggles()
        {
            LShiftToggle = false;
            RShiftToggle = false;
            LCtrlToggle = false;
            RCtrlToggle = false;
            LAltToggle = false;
            RAltToggle = false;
        }

        private void PrepareKeyView()
        {
            ClearKeyToggles();
            ShowKeyComboBtns = false;
        }

        /// <summary>Lists the commands an execute action may run.</summary>
        private void LoadExecutableCommands()
        {
            ExcCmdView = new CollectionViewSource { Source = ECommands }.View;
            ExcCmdView.Filter = CmdFilter;
        }

        /// <summary>Lists the commands a reverse command may be made of.</summary>
        private void UpdateRevCmdView()
        {
            RevCmdView = new CollectionViewSource { Source = ECommands }.View;
            RevCmdView.Filter = PrimaryCmdFilter;
        }

        private void RefreshPluginList()
        {
            CmdSetView = new CollectionViewSource { Source = InstalledPlugins }.View;
        }

        /// <summary>The plugins a command can be copied to: every mode but the one being edited.</summary>
        private void ValidateAddActivePlugins()
        {
            GPView = new CollectionViewSource { Source = InstalledPlugins }.View;
            GPView.Filter = o => !(((GPDetail)o).GPName == ModeBeingEdited.GPName && ((GPDetail)o).ModeName == ModeBeingEdited.ModeName);
        }

        /// <summary>Before a recorded point replaces the edited action's point.</summary>
        private void ClearEditCollection()
        {
            if (ESelectedAction != null)
            {
                ESelectedAction.EValue = string.Empty;
            }
        }

        private void UpdateMCollectionFromEdit()
        {
            if (ESelectedAction != null)
            {
                ESelectedAction.EValue = DaMousePoint;
            }
        }

        /// <summary>Refuses the designer on a machine it is not licensed for: the program ends here.</summary>
        private void ErrorMessageBox()
        {
            MessageBox.Show("This copy of the plugin designer is not licensed for this machine.", "Plugin Designer", MessageBoxButton.OK, MessageBoxImage.Error);
            Environment.Exit(1);
        }

        /// <summary>The designer's window, from any thread.</summary>
        private object GetView() => Application.Current.Dispatcher.Invoke(() => Application.Current.MainWindow);
    }
}
