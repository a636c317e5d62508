/*
 * Switches the designer between its command and mode sub-views. Each public async method checks a
 * few guards, then sets a group of bound flags (EditModeActive, AddModeActive, IsUnlocked and the
 * Show… view toggles) that decide which panel is shown. Every method checks IsWGILocked and does
 * not open its view while it is set. The three mode methods also refuse while IsSimCmdEditActive
 * is true or when ModeBeingEdited belongs to the "Simulation Modes" group. Mode edits are written
 * with data.SaveXml(GPDetails, ECommands), and the list is then reloaded through GetModes for the
 * edited mode's group, with timed awaits keeping banners and the saving indicator visible.
 */
using PluginDesigner.Models;
using SimpleWPF.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Task = System.Threading.Tasks.Task;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Builds a copy of the selected command for the duplicate view. The spoken phrase and the
        /// button bindings are blank and HasCBB is false, so the copy starts with no input bound.
        /// It is refused while another Configurator holds the lock, and does nothing while no
        /// command is selected.
        /// </summary>
        public async Task PutViewCmdInDuplicateMode()
        {
            if (IsWGILocked)
            {
                HelpContent = "Modes for input profile are locked by another Configurator! Wait a second and try again!";
                return;
            }
            if (ESelectedCmd == null)
            {
                return;
            }
            // Existing command views are cleared first, and the short await hands control back to
            // the caller before the duplicate view's flags are set.
            CancelCmdViews();
            await Task.Delay(10);
            ShowNewActionHeader = false;
            ShowNotesView = false;
            ShowDuplicateCmdView = true;
            EditModeActive = true;
            AddModeActive = false;
            // The edit-mode flag combination used across this file: EditModeActive on,
            // AddModeActive off, IsUnlocked off.
            IsUnlocked = false;

            // Only the category, the simulation, reverse and mode-change settings and the text
            // fields are copied. ActionList starts as a new empty collection so the copy never
            // shares the source's list instance.
            var _dupCmd = new ECommand()
            {
                SpknCmd = string.Empty,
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
                XBoxButton = string.Empty,
                Joy1Button = string.Empty,
                Joy2Button = string.Empty,
                BtnType = string.Empty,
                ActionList = new ObservableCollection<ECommand.EAction>(),
            };
            CmdBeingDuplicated = _dupCmd;

            // The copy starts with NoneToggle set, in line with its cleared button bindings.
            NoneToggle = true;

            // Picks the ECategories entry whose CatName equals the source command's Cat. If
            // several match, the last one wins. If none matches, NewCat keeps whatever value it
            // already had.
            foreach (Category _newCataDropDown in ECategories)
            {
                if (_newCataDropDown.CatName == ESelectedCmd.Cat)
                {
                    NewCat = _newCataDropDown;
                }
            }

            var _cloneActions = new List<ECommand.EAction>();
            // ToList takes a snapshot of the source actions, so the loop does not walk the live
            // collection. Each action is rebuilt as a new EAction with the same seven fields, so
            // later edits to the duplicate's actions leave the source command's actions unchanged.
            foreach (ECommand.EAction action in ESelectedCmd.ActionList.ToList())
            {
                ECommand.EAction dupAct;
                dupAct = new ECommand.EAction()
                {
                    EType = action.EType,
                    EValue = action.EValue,
                    EHold = action.EHold,
                    ERepeat = action.ERepeat,
                    KeyLock = action.KeyLock,
                    Flag1 = action.Flag1,
                    Flag2 = action.Flag2
                };
                _cloneActions.Add(dupAct);
                dupAct = null;
            }
            // The clones are appended only after all of them are built.
            // CmdBeingDuplicated.ActionList then receives them in the source's order.
            foreach (ECommand.EAction action in _cloneActions)
            {
                CmdBeingDuplicated.ActionList.Add(action);
            }
            _cloneActions = null;
        }
        /// <summary>
        /// Saves the edited mode and returns the screen to add mode, showing the duplicate-mode
        /// view.
        /// </summary>
        public async Task SaveModeChange()
        {
            // This guard repeats in all three mode methods. An error banner replaces the action
            // header for three seconds, then the header is restored and nothing is changed.
            if (IsSimCmdEditActive == true)
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = "Command is Locked while in the Simulation Modes group!\n" +
                    "Change to a different Modes group at top of screen.\n" +
                    "select a different mode from 'Modes' dropdown then try again";
                await Task.Delay(3000);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
                return;
            }
            if (IsWGILocked)
            {
                HelpContent = "Modes for input profile are locked by another Configurator! Wait a second and try again!";
                return;
            }
            // A mode in the "Simulation Modes" group is never saved here, and the method only
            // posts help text.
            if (ModeBeingEdited.GPName == "Simulation Modes")
            {
                HelpContent = "Modes for Simulation mode cannot be changed! Select different Mode from the Modes menu then press the Save button below";
            }
            else
            {
                HelpContent = "Please be patient & do not close this window while changes are saved!";

                ShowSavingIndicator = true;
                // The save runs before the flags are reset and before the list is reloaded, so
                // GetModes reads the modes after the write.
                data.SaveXml(GPDetails, ECommands);
                ShowErrorMessage = false;
                ShowNotesView = false;
                EditModeActive = false;
                AddModeActive = true;
                IsUnlocked = false;
                ShowDuplicateModeView = true;
                // The selected mode name is cleared so the duplicate-mode view starts empty.
                ESelectedModeName = string.Empty;

                // Together the 200 ms and 800 ms pauses keep the saving indicator on screen for
                // about one second, even when the save and reload are quick.
                await Task.Delay(200);

                GetModes(ModeBeingEdited.GPName);

                await Task.Delay(800);

                ShowSavingIndicator = false;
            }
        }
        /// <summary>
        /// Opens the rename view for ModeBeingEdited after reloading its group's modes and saving
        /// the current data.
        /// </summary>
        public async Task PutModeNameInEditMode()
        {
            if (IsSimCmdEditActive == true)
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = "Command is Locked while in the Simulation Modes group!\n" +
                    "Change to a different Modes group at top of screen.\n" +
                    "select a different mode from 'Modes' dropdown then try again";
                await Task.Delay(3000);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
                return;
            }
            if (IsWGILocked)
            {
                HelpContent = "Modes for input profile are locked by another Configurator! Wait a second and try again!";
                return;
            }
            if (ModeBeingEdited.GPName != "Simulation Modes")
            {
                // Here the reload comes before the save, which is the reverse of the order in
                // SaveModeChange.
                GetModes(ModeBeingEdited.GPName);

                ShowSavingIndicator = true;
                data.SaveXml(GPDetails, ECommands);

                ShowNotesView = false;
                ShowEditModeNameView = true;
                EditModeActive = true;
                AddModeActive = false;
                IsUnlocked = false;
                // The rename field is filled in with the mode's current name.
                ESelectedModeName = ModeBeingEdited.ModeName;

                await Task.Delay(200);

                // The option to change the first-loaded mode is hidden when this mode is already
                // the first-loaded one, and shown otherwise.
                if (ModeBeingEdited.FirstLoaded.Equals(true))
                {
                    ShowChangeFirstLoaded = false;
                }
                else
                {
                    ShowChangeFirstLoaded = true;
                }

                await Task.Delay(800);

                ShowSavingIndicator = false;
            }
            else
            {
                HelpContent = "Modes for Simulation mode cannot be changed! Select different Mode from the Modes menu then press the Save button below";
            }
        }
        /// <summary>
        /// Despite its name, the normal branch opens the delete-mode view. The sim-group guard uses
        /// else here instead of return, and the effect is the same.
        /// </summary>
        public async Task PutModeInDuplicateMode()
        {
            if (IsSimCmdEditActive == true)
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = "Command is Locked while in the Simulation Modes group!\n" +
                    "Change to a different Modes group at top of screen.\n" +
                    "select a different mode from 'Modes' dropdown then try again";
                await Task.Delay(3000);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }
            else
            {
                if (IsWGILocked)
                {
                    HelpContent = "Modes for input profile are locked by another Configurator! Wait a second and try again!";
                    return;
                }
                if (ModeBeingEdited.GPName == "Simulation Modes")
                {
                    HelpContent = "Modes for Simulation mode cannot be deleted! Select different Mode from the 'Modes' dropdown menu.";
                }
                else
                {
                    ShowErrorMessage = false;
                    ShowDeleteModeView = true;
                    ShowNotesView = false;
                    EditModeActive = true;
                    AddModeActive = false;
                    IsUnlocked = false;
                    // The mode selection is cleared before the list is reloaded and the mode view
                    // is refreshed, so no stale mode stays selected in the delete view.
                    ESelectedMode = null;
                    GetModes(ModeBeingEdited.GPName);
                    RefreshDaModeView();
                    // When the group has no modes left to show, the flags drop back to add mode.
                    // The delete view flag stays set.
                    if (ModeView.IsEmpty)
                    {
                        EditModeActive = false;
                        AddModeActive = true;
                    }
                }
            }
        }
        /// <summary>
        /// When the lock is clear, this resets the action selection to a fresh empty EAction,
        /// clears the selected key and opens the load-website view.
        /// </summary>
        public async Task DuplicateWebsite()
        {
            if (!IsWGILocked)
            {
                ShowNotesView = false;
                EditModeActive = false;
                AddModeActive = true;
                IsUnlocked = false;
                ESelectedAction = new ECommand.EAction();

                HelpContent = "This will run a macro to duplicate the website in focus if you say Start Macro (then wait for macro to complete)." +
                    " Be careful when using this feature, by default the macro only waits 2 seconds between load of the website and it can 'step on' itself if your internet is slow.!\n" +
                    "When Macro is running press holding down END key to cancel macro!";
                ESelectedKey = string.Empty;
                ShowLoadWebsiteView = true;
            }
            else
            {
                // When the lock is held, the notes view is shown with IsUnlocked set to true. The
                // three-second error banner then gives way to the action header again, and the
                // view is not opened.
                ShowNotesView = true;
                ShowNewActionHeader = false;
                IsUnlocked = true;
                ShowErrorMessage = true;
                ErrorMessage = "Action box must be unlocked first!";
                EditModeActive = false;
                AddModeActive = true;

                HelpContent = "Press Unlock button above before changing Key/Action to allow edits above";
                await Task.Delay(3000);

                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }
        }
        /// <summary>
        /// Same flow as DuplicateWebsite, except that the view it opens is the load-app view and
        /// the help text is different.
        /// </summary>
        public async Task LoadWebsite()
        {
            if (!IsWGILocked)
            {
                ShowNotesView = false;
                EditModeActive = false;
                AddModeActive = true;
                IsUnlocked = false;
                ESelectedAction = new ECommand.EAction();

                HelpContent = "This will run a macro to open a FireFox Browser and load the website. When macro is complete press holding down 'END' key to cancel macro!";
                ESelectedKey = string.Empty;
                ShowLoadAppView = true;
            }
            else
            {
                ShowNotesView = true;
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = "Action box must be unlocked first!";
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;

                HelpContent = "Press Unlock button above before changing Key/Action to allow edits above";
                await Task.Delay(3000);

                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }
        }
        /// <summary>
        /// Works only with a selected command, and otherwise only posts help text.
        /// </summary>
        public async Task ExecuteCommand()
        {
            if (ESelectedCmd != null)
            {
                // The comparison is true when the lock is not held, and this is the branch that
                // opens the execute view.
                if (!IsWGILocked == true)
                {
                    ShowNotesView = false;
                    EditModeActive = false;
                    AddModeActive = true;
                    IsUnlocked = false;
                    await Task.Delay(5);
                    ESelectedExecCmd = null;
                    // Repeat goes back to zero in both branches, so the execute view always opens
                    // with no repeat count carried over.
                    Repeat = 0;
                    ESelectedExecCmd = null;
                    ShowExecuteCmdView = true;
                    HelpContent = String.Format("Check the 'Repeat' checkbox then enter number of times you want action to repeat (seconds between repeats are adjustable)\n" +
                        "In the 'Simulation Elements' section select an Sim Event to execute then say 'Sim Activate' and then press Save button above!");
                }
                else
                {
                    ShowNotesView = true;
                    ShowNewActionHeader = false;
                    ShowErrorMessage = true;
                    ErrorMessage = "Action box must be unlocked first!";
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    Repeat = 0;

                    HelpContent = String.Format("Press 'Unlock' button above before changing Repeat");
                    await Task.Delay(3000);

                    ShowErrorMessage = false;
                    ShowNewActionHeader = true;
                }
            }
            else
            {
                HelpContent = String.Format("Select command from the list to edit first");
            }
        }
    }
}
