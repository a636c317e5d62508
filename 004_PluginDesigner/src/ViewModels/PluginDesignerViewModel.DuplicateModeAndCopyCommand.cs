/*
 * Duplicates the edited mode's file under a new name and reopens the editor on the copy. It also
 * refreshes which game controllers are connected, opens the change-mode picker for the selected
 * command, and prepares a copy of the selected command for the copy-to-mode view. The methods
 * share bound view-model state: ShowErrorMessage, ErrorMessage, ShowNewActionHeader, IsUnlocked
 * and the EditModeActive/AddModeActive pair decide which panels show. Most rejections set a
 * message, wait a fixed number of milliseconds, then hide it and restore the header.
 */
using PluginDesigner.Models;
using SharpDX.DirectInput;
using SimpleWPF.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Speech.Synthesis;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Xml;
using a;
using System.Collections.Concurrent;
using System.Windows;
using SharpDX.XInput;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Runs in order: validate ESelectedModeName, copy the mode file, rewrite two attributes in
        /// the copy, then clear and reload all editor collections from the new file.
        /// </summary>
        private async Task UpdateCmdAsync()
        {
            // Null or blank is rejected first, so the Trim comparisons below never see null.
            if (String.IsNullOrWhiteSpace(ESelectedModeName))
            {
                ErrorMessage = bn.짻쨐();
                ShowErrorMessage = true;
                return;
            }

            // A leading space makes the strings differ, for example " Combat" against "Combat",
            // and gets a message separate from the trailing-space case.
            if (ESelectedModeName != ESelectedModeName.TrimStart())
            {
                ErrorMessage = bn.짻쨬();
                ShowErrorMessage = true;
                return;
            }

            if (ESelectedModeName != ESelectedModeName.TrimEnd())
            {
                ErrorMessage = bn.짻짏();
                ShowErrorMessage = true;
                return;
            }

            // The duplicate check runs only after the whitespace checks, so it compares a name
            // already known to be trimmed.
            if (CheckDuplicateModeName())
            {
                ErrorMessage = bn.짻짮();
                ShowErrorMessage = true;
                return;
            }

            // These panel flags change only once every check has passed; a rejected name leaves
            // the option panels as they were.
            ShowCmdSetOptionBtn = true;
            ShowCmdSetOpts = false;
            ShowErrorMessage = false;

            // With GPName "G", ModeType "T" and ModeName "M", this is PluginsDirectory\G\T\M
            // followed by the mode file extension.
            string currpath = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ModeBeingEdited.ModeType, ModeBeingEdited.ModeName); // Path for Mode being copied
            currpath += Properties.Resources.ModeFileExtension;

            // The destination sits in the same folder as the source; only the file name differs.
            string dest = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ModeBeingEdited.ModeType, ESelectedModeName); // Path for new mode name designated by user
            dest += Properties.Resources.ModeFileExtension;

            try
            {
                // File.Copy without overwrite throws IOException when dest already exists; the
                // duplicate-name check above is what normally keeps that from happening. A failed
                // copy is reported and ends the duplicate, so the editor keeps the mode it shows.
                File.Copy(currpath, dest);
            }
            catch (IOException iox)
            {
                Globals.Errors.IOError(iox.Message, dest);
                return;
            }
            catch (UnauthorizedAccessException uax)
            {
                Globals.Errors.AccessError(uax.Message, dest);
                return;
            }

            // This is the folder that holds both the source and the copy.
            string path = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ModeBeingEdited.ModeType); // Path for designated GamePlay/ModeType folder

            string[] currFiles = Directory.GetFiles(path, bn.짡쨑());      // Get all current mode file paths

            foreach (string s in currFiles)
            {
                // The file list comes from Directory.GetFiles on the same folder that dest was
                // built from, so an exact string match finds the copied file.
                if (s.Equals(dest)) // If path of file equals dest path
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(s);
                        // Two attributes on the selected node are rewritten: one to "False"
                        // (Convert.ToString(false)) and the other to the new mode name. This way
                        // the copy stops carrying the source mode's name.
                        XmlNode node = doc.SelectSingleNode(bn.짡쩀());
                        XmlElement elem = (XmlElement)node;
                        elem.SetAttribute(bn.짡짇(), Convert.ToString(false));
                        elem.SetAttribute(bn.짡쨡(), ESelectedModeName.ToString());
                        // The document is saved back to the same path it was loaded from.
                        doc.Save(s);
                        doc = null;
                        doc = null;
                        node = null;
                        elem = null;
                    }
                    catch (IOException ix)
                    {
                        // An IO failure here is reported but does not end the method; the view
                        // still switches over and loads dest.
                        Globals.Errors.IOError(ix.Message, s);
                    }
                }
            }

            // ConfigureAwait(true) resumes on the captured context, so the bound property updates
            // below continue there.
            await Task.Delay(200).ConfigureAwait(true);

            // Switches the UI into edit mode for the new copy.
            ShowNotesView = true;
            IsUnlocked = true;
            ShowDuplicateModeView = false;
            EditModeActive = true;
            AddModeActive = false;

            // Clearing first keeps the previous mode's entries from mixing with those loaded from
            // dest.
            GPDetails.Clear();
            ECommands.Clear();
            Modes.Clear();
            InstalledPlugins.Clear();

            data.LoadDaXML(dest);
            // GetModes reads ModeBeingEdited.GPName before the reassignment below; the copy shares
            // that GPName anyway.
            GetModes(ModeBeingEdited.GPName);
            LoadCmds(data.GetECommands());
            LoadGPDetails(data.GetGPDetails());
            // After the reload ModeBeingEdited becomes the first GPDetails entry, taken from the
            // new file; ElementAt(0) throws if that list came back empty.
            ModeBeingEdited = GPDetails.ElementAt(0);
            LoadCats(GetCategoryList());

            // The category view is rebuilt over ECategories after LoadCats has refilled it.
            CatView = (CollectionView)new CollectionViewSource() { Source = ECategories }.View;

            OnPropertyChanged(bn.쨣());
            ResetCmdList();
        }

        /// <summary>
        /// Rebuilds GameControllers from the GUIDs joystickHelper reports, then sets the Xbox, Joy1
        /// and Joy2 flags and indexes from that list.
        /// </summary>
        private async Task CheckConnectedControllersAsync()
        {
            GUIDList = joystickHelper.GetGUIDs();
            GameControllers = new ObservableCollection<Joystick>(joystickHelper.GetGameControllers(GUIDList));
            await Task.Delay(1).ConfigureAwait(true);

            if (GameControllers.Count != 0)
            {
                // Flags are reset before scanning, so a device removed since the last check clears
                // its flag.
                ShowControllerRefresh = false;
                XBoxConnected = false;
                Joy1Connected = false;
                Joy2Connected = false;

                foreach (Joystick device in GameControllers)
                {
                    // An Xbox controller is detected by a case-insensitive substring match on the
                    // device's instance name.
                    if (device.Information.InstanceName.IndexOf(bn.짻쨕(), StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        XBoxConnected = true;
                    }

                    // JoystickId 1 and 2 map to Joy1 and Joy2; if two devices report the same id,
                    // the later one's index is kept.
                    if (device.Properties.JoystickId == 1)
                    {
                        Joy1Connected = true;
                        Joy1Index = GameControllers.IndexOf(device);
                    }

                    if (device.Properties.JoystickId == 2)
                    {
                        Joy2Connected = true;
                        Joy2Index = GameControllers.IndexOf(device);
                    }
                }
            }
            else
            {
                Joy1Connected = false;
                Joy2Connected = false;
                XBoxConnected = false;
            }

            // The refresh button shows unless all three are connected; two joysticks without an
            // Xbox controller still show it.
            if (!XBoxConnected || !Joy1Connected || !Joy2Connected)
            {
                ShowControllerRefresh = true;
            }
        }


        /// <summary>
        /// Guard chain before opening the change-to view; each rejection returns early after its
        /// message delay.
        /// </summary>
        private async Task ShowChangeModeAsync(ECommand e, ECommand.EAction action)
        {
            // When the edited mode's GPName equals this value, the message stays 4000 ms and help
            // text is also set.
            if (ModeBeingEdited.GPName == bn.쩃쨘())
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = bn.짻쨙();
                HelpContent = string.Format(bn.짻집());
                await Task.Delay(4000).ConfigureAwait(true);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
                return;
            }

            // While a sim command is being edited, changing mode is refused.
            if (IsSimCmdEditActive)
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = bn.짻쨹();
                await Task.Delay(3000).ConfigureAwait(true);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
                return;
            }

            if (ESelectedCmd != null)
            {
                // A command that already has a change-mode action cannot get a second one.
                if (ESelectedCmd.HasChangeMode)
                {
                    ShowNewActionHeader = false;
                    ShowErrorMessage = true;
                    ErrorMessage = bn.짻쨲();
                    await Task.Delay(4000).ConfigureAwait(true);
                    ShowErrorMessage = false;
                    ShowNewActionHeader = true;
                    return;
                }
                else
                {
                    if (!IsWGILocked)
                    {
                        ShowNotesView = false;
                        EditModeActive = false;
                        AddModeActive = true;
                        IsUnlocked = false;
                        // Modes are reloaded and the view refreshed before ModeView.IsEmpty is
                        // checked, so the check reflects the current plugin.
                        GetModes(ModeBeingEdited.GPName);
                        RefreshDaModeView();
                        if (!ModeView.IsEmpty)
                        {
                            // Options and ESelectedMode are cleared so the change-to view opens
                            // with no earlier choices.
                            IsLoadLastActiveChecked = false;
                            IsLoadLastMasterChecked = false;
                            IsClearKeyMonitorsChecked = false;
                            IsMasterCmdSetChecked = false;

                            ESelectedMode = null;
                            ShowChangeToView = true;
                            ShowErrorMessage = false;
                            HelpContent = string.Format(bn.짳짓());
                        }
                        else
                        {
                            // With no modes to change to, the notes view comes back and the editor
                            // is unlocked again.
                            ShowNotesView = true;
                            ShowNewActionHeader = false;
                            ShowErrorMessage = true;
                            ErrorMessage = bn.짻짬();
                            await Task.Delay(3000).ConfigureAwait(true);
                            ShowErrorMessage = false;
                            ShowNewActionHeader = true;
                            IsUnlocked = true;
                        }
                    }
                    else
                    {
                        // On the locked path the editor is left unlocked in add-mode state, with a
                        // 3000 ms message.
                        ShowNotesView = true;
                        ShowNewActionHeader = false;
                        ShowErrorMessage = true;
                        ErrorMessage = bn.짻쨙();
                        IsUnlocked = true;
                        EditModeActive = false;
                        AddModeActive = true;
                        HelpContent = string.Format(bn.짻짔());
                        await Task.Delay(3000).ConfigureAwait(true);
                        ShowErrorMessage = false;
                        ShowNewActionHeader = true;
                    }
                }
            }
            else
            {
                // With no command selected, only the help text changes.
                HelpContent = bn.쩃짚();
            }
        }

        /// <summary>
        /// Saves the current mode, builds a copy of ESelectedCmd, then opens the copy-to-mode view
        /// if GPView has entries.
        /// </summary>
        private async Task CopyCmdToModeAsync(ECommand e, ECommand.EAction action)
        {
            // On the locked path it returns before any save.
            if (IsWGILocked)
            {
                HelpContent = bn.쩃짪();

                return;
            }

            ShowSavingIndicator = true;
            HelpContent = string.Format(bn.짻쨫());
            // Current details and commands are written out before the copy view opens.
            data.SaveXml(GPDetails, ECommands);
            ShowErrorMessage = false;
            await Task.Delay(500).ConfigureAwait(true);
            ShowSavingIndicator = false;

            // Controller bindings are blanked (HasCBB false, button fields empty), so the copy
            // carries none into the target mode; ActionList starts as a new collection.
            ECommand copyCmd = new ECommand
            {
                SpknCmd = ESelectedCmd.SpknCmd,
                Cat = ESelectedCmd.Cat,
                SimCmd = ESelectedCmd.SimCmd,
                Partof = ESelectedCmd.Partof,
                HasSimCmds = ESelectedCmd.HasSimCmds,
                HasRevCmd = ESelectedCmd.HasRevCmd,
                IsOppositeCmd = ESelectedCmd.IsOppositeCmd,
                RevCmd = ESelectedCmd.RevCmd,
                RevMp3 = ESelectedCmd.RevMp3,
                HasChangeMode = ESelectedCmd.HasChangeMode,
                ModeToChangeTo = ESelectedCmd.ModeToChangeTo,
                HasRevAction = ESelectedCmd.HasRevAction,
                Descrip = ESelectedCmd.Descrip,
                CritNotes = ESelectedCmd.CritNotes,
                HasCBB = false,
                XBoxButton = String.Empty,
                Joy1Button = String.Empty,
                Joy2Button = String.Empty,
                BtnType = String.Empty,
                ActionList = new ObservableCollection<ECommand.EAction>()
            };

            ESelectedCmdToCopy = copyCmd;

            // Actions are added one by one into the copy's own collection, so later adds or
            // removes on it leave ESelectedCmd.ActionList unchanged.
            foreach (ECommand.EAction _action in ESelectedCmd.ActionList)
            {
                ESelectedCmdToCopy.ActionList.Add(_action);
            }

            GetPluginDataForCopyTo();
            ValidateAddActivePlugins();

            // GPView is checked only after the two calls above have refreshed the plugin data.
            if (!GPView.IsEmpty)
            {
                ShowNotesView = false;
                IsUnlocked = false;
                ESelectedMode = null;
                ShowCopyCmdToModeView = true;
                ShowErrorMessage = false;
            }
            else
            {
                ShowNotesView = true;
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = bn.짻짬();
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                // The failure branch also resets Repeat to 0.
                Repeat = 0;
                HelpContent = bn.짻짌();
                await Task.Delay(3000).ConfigureAwait(true);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }

            // Only the local reference is cleared; ESelectedCmdToCopy still holds the copied
            // command.
            copyCmd = null;
        }
    }
}
