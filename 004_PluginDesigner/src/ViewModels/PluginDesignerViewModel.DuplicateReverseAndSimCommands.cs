/*
 * Edits the designer's command list. It duplicates a command together with its linked
 * sub-commands, removes a command and the references to it, pairs a command with a reverse command
 * and its sound files, adds, renames and removes sub-commands, and tests names and controller
 * buttons for clashes. Every method works on the shared ECommands collection and on bound
 * properties such as ESelectedCmd, ESelectedKey, the button and type toggles, and the view flags,
 * which the methods switch together to open and close editing views. A sub-command is tied to its
 * parent in two ways: its Partof holds the parent's spoken name, and its own spoken name has the
 * form parent-key, so duplication, renaming and removal all match on these strings. Several of the
 * methods change nothing while IsWGILocked is set and only show a help text. The Check methods
 * only read state and return whether a clash or link exists, except CheckeCommandsfoSimCmds, which
 * also sets ShowSaveButton.
 */
namespace PluginDesigner.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using PluginDesigner.Models;
    using SimpleWPF.ViewModels;

    public partial class PluginDesignerViewModel : NavigationViewModelBase 
    {
        /// <summary>
        /// Sets CmdBeingDuplicated's controller binding from the toggles and copies each
        /// sub-command of the selected command under the copy's name. It then adds the copy to
        /// ECommands and returns the view to add mode. CmdBeingDuplicated must already hold the new
        /// spoken name, because the copied sub-commands take their names and Partof from it.
        /// </summary>
        public void DuptheCmd()
        {
            // hasCBB stays false and each button value stays empty unless its toggle is on. They
            // are written to CmdBeingDuplicated below in any case, so with no toggles on, the copy
            // ends up with no controller binding.
            bool hasCBB = false;
            string XboxBtnSelected = string.Empty;
            string joy1BtnSelected = string.Empty;
            string joy2BtnSelected = string.Empty;
            string ButtonType = string.Empty;

            if (XBoxToggle)
            {
                hasCBB = true;
                XboxBtnSelected = CBBXboxButton;
            }
            if (Joy1Toggle)
            {
                hasCBB = true;
                // Both joystick toggles take the same CBBJoyButton value, so with both on, the
                // copy gets the same button on both joysticks.
                joy1BtnSelected = CBBJoyButton;
            }

            if (Joy2Toggle)
            {
                hasCBB = true;
                joy2BtnSelected = CBBJoyButton;
            }
             
            // The three type toggles are tested in order and each one overwrites ButtonType, so if
            // several are on, the last one wins: release beats hold, which beats press. With none
            // on, the type stays empty.
            if (PressTypeToggle)
            {
                ButtonType = Properties.Resources.BtnMainPress;
            }
            if (HoldTypeToggle)
            {
                ButtonType = Properties.Resources.BtnMainHold;
            }
            if (ReleaseTypeToggle)
            {
                ButtonType = Properties.Resources.BtnMainUp;
            }


            CmdBeingDuplicated.HasCBB = hasCBB;
            CmdBeingDuplicated.XBoxButton = XboxBtnSelected;
            CmdBeingDuplicated.Joy1Button = joy1BtnSelected;
            CmdBeingDuplicated.Joy2Button = joy2BtnSelected;
            CmdBeingDuplicated.BtnType = ButtonType;

            // ECommands is copied to a list first because the loop adds new sub-commands to
            // ECommands, and changing a collection while a foreach walks it throws an
            // InvalidOperationException.
            var sim_commandsPopped = ECommands.ToList();
            foreach (ECommand cmd in sim_commandsPopped)
            {
                // Only sub-commands of the currently selected command match, and the string
                // comparison is exact and case-sensitive.
                if (cmd.Partof == ESelectedCmd.SpknCmd)
                {
                    // SimCmdBeingEdited is left pointing at the last sub-command copied.
                    SimCmdBeingEdited = cmd;
                    ObservableCollection<ECommand.EAction> theSimActionList = new ObservableCollection<ECommand.EAction>();
                    var origsimcmd = SimCmdBeingEdited.SpknCmd;
                    // The key is the text after the parent's spoken name and the '-' that follows
                    // it, so the spoken name of every linked sub-command must have that form. For
                    // example, duplicating "Open-Fast" as "Close" gives a sub-command named
                    // "Close-Fast".
                    var origsimcmd2nd = origsimcmd.Substring(cmd.Partof.Length + 1);
                    // Each action is rebuilt as a new EAction with its seven fields copied. The
                    // copy's list therefore holds its own action objects, and changing an action
                    // on one command does not touch the other's.
                    foreach (ECommand.EAction action in SimCmdBeingEdited.ActionList)
                    {
                        var Workingaction = new ECommand.EAction
                        {
                            EType = action.EType,
                            EValue = action.EValue,
                            EHold = action.EHold,
                            ERepeat = action.ERepeat,
                            Flag1 = action.Flag1,
                            KeyLock = action.KeyLock,
                            Flag2 = action.Flag2
                        };

                        theSimActionList.Add(Workingaction);
                    }
                    // The new sub-command gets the unspecified sim category, SimCmd set and no
                    // sub-commands of its own. Its Partof is the copy's spoken name, so later
                    // lookups by Partof find it under the copy.
                    ECommand NewSimCmd = new ECommand
                    {
                        SpknCmd = string.Join("-", CmdBeingDuplicated.SpknCmd, origsimcmd2nd),
                        Cat = Properties.Resources.CmdCatSimUnspec,
                        SimCmd = true,
                        Partof = CmdBeingDuplicated.SpknCmd,
                        HasSimCmds = false,
                        ActionList = theSimActionList,
                    };
                    // Adding here does not disturb the loop, which walks the snapshot taken above.
                    ECommands.Add(NewSimCmd);
                }
            }

            // The copy is added after its sub-commands and then made current in CmdView, so the
            // view moves to the new command.
            ECommands.Add(CmdBeingDuplicated);
            CmdView.MoveCurrentTo(CmdBeingDuplicated);
            // These flags close the duplicate view and return the editor to add mode with notes
            // shown, the same state the cancel methods restore.
            ShowErrorMessage = false;
            ShowDuplicateCmdView = false;
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowNotesView = true;
            ShowNewActionHeader = true;
            HelpContent = string.Format(Properties.Resources.HelpDupAndAddAnotherCmd);

        }

        /// <summary>
        /// Removes the selected command together with everything that refers to it by spoken name:
        /// its sub-commands, actions in other commands that call it, and commands that name it as
        /// their reverse. While IsWGILocked is set it changes nothing and only shows the locked
        /// help text.
        /// </summary>
        private void RemoveCommandKeepSpeech()
        {
            if (IsWGILocked)
            {
                HelpContent = Properties.Resources.HelpLocked;
            }
            else
            {
                // The name is read once before anything is removed, so all three passes match
                // against the same string.
                string theCommand = ESelectedCmd.SpknCmd;

                // A snapshot is needed because matching sub-commands are removed from ECommands
                // inside the loop. Partof is compared with Equals, which is exact and
                // case-sensitive.
                var sim_commandsPopped = ECommands.ToList();
                foreach (ECommand cmd in sim_commandsPopped)
                {
                    if (cmd.Partof.Equals(theCommand))
                    {
                        ECommands.Remove(cmd);
                    }
                }

                // ECommands itself can be walked here because only each command's ActionList
                // changes, and that list is the one copied before actions are removed from it. For
                // example, if command "B" has a main-command action with value "A", removing "A"
                // deletes that action from "B" and leaves B's other actions in place.
                foreach (ECommand commandinlist in ECommands)
                {
                    var action_popped = commandinlist.ActionList.ToList();
                    foreach (ECommand.EAction action in action_popped)
                    {
                        if (action.EType == Properties.Resources.MainCmdPrefix)
                        {
                            if (action.EValue == theCommand)
                            {
                                commandinlist.ActionList.Remove(action);
                            }
                        }
                    }
                }
                // Commands whose RevCmd is the removed name are deleted outright rather than
                // unlinked.
                var commands_popped = ECommands.ToList();
                foreach (ECommand comtochk in commands_popped)
                {
                    if (comtochk.RevCmd == theCommand)
                    {
                        ECommands.Remove(comtochk);
                    }
                }
                // The selected command itself is removed last.
                ECommands.Remove(ESelectedCmd);
            }

        }

        /// <summary>
        /// Closes whichever add, duplicate or edit view is open and clears the button toggles and
        /// fields. If TogglesEnabled is false, it instead shows ErrorNoType and leaves everything
        /// open.
        /// </summary>
        private void CancelCmdViews()
        {
            if (!TogglesEnabled)
            {
                ErrorMessage = Properties.Resources.ErrorNoType;
                ShowErrorMessage = true;

            }
            else
            {
                if (ShowDuplicateCmdView)
                {
                    ShowDuplicateCmdView = false;
                }

                if (ShowAddCmdView)
                {
                    ShowAddCmdView = false;
                }

                if (ShowEditCmdView)
                {
                    ShowEditCmdView = false;
                }

                // Every controller-button input is reset, so the next add or duplicate starts with
                // no toggles and empty buttons, the defaults DuptheCmd reads as no binding.
                ShowNewActionHeader = true;
                ShowErrorMessage = false;
                ShowNotesView = true;
                EditModeActive = false;
                AddModeActive = true;
                IsUnlocked = true;
                ShowCBBBox = false;
                XBoxToggle = false;
                Joy1Toggle = false;
                Joy2Toggle =false;
                ReleaseTypeToggle = false;
                HoldTypeToggle = false;
                PressTypeToggle = false;
                CBBJoyButton = string.Empty;
                CBBXboxButton = string.Empty;
                BtnType = string.Empty;
                HelpContent = string.Format(Properties.Resources.HelpNotes);

            }
        }

        /// <summary>
        /// Closes the reverse-command view and clears both sound-file choices and the chosen
        /// reverse command, so a later pairing starts empty.
        /// </summary>
        private void CanceltheRevCmd()
        {
            ShowRevCmdView = false;
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowNotesView = true;
            ESelectedOppositeMp3 = string.Empty;
            ESelectedPrimaryMp3 = string.Empty;
            ESelectedRevCmd = null;
            ShowErrorMessage = false;
        }

        /// <summary>
        /// Reports whether the selected command is tied to other data: it has sub-commands, it has
        /// a controller binding, or at least one of its actions is of a linked kind. The two flags
        /// are checked first, the action list is scanned only when both are false, and an empty
        /// list gives false.
        /// </summary>
        private bool CheckIfCmdHasLinks()
        {
            if (ESelectedCmd.HasSimCmds)
            {
                return true;
            }
            else if (ESelectedCmd.HasCBB)
            {
                return true;
            }
            else
            {
                foreach (ECommand.EAction action in ESelectedCmd.ActionList)
                {
                    // An action counts as a link if its EType is the main-command type or one of
                    // the four linked types, or if its KeyLock equals the linked key-lock value.
                    // The first such action returns true.
                    if (action.EType == Properties.Resources.MainCmdPrefix
                        || action.EType == Properties.Resources.LinkedActionType1
                        || action.EType == Properties.Resources.LinkedActionType2
                        || action.EType == Properties.Resources.LinkedActionType3
                        || action.EType == Properties.Resources.LinkedActionType4
                        || action.KeyLock == Properties.Resources.LinkedKeyLock)
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// Opens the reverse-command view for the command named by the argument and loads the sound
        /// files already stored on it and on its reverse. It sets EditModeActive, which makes
        /// SaveRevCmdChoice take its edit branch.
        /// </summary>
        private void AddRevCmd(string ECammand)
        {

            if (IsWGILocked)
            {
                HelpContent = Properties.Resources.HelpLocked;
            }
            else
            {

                ShowRevCmdView = true;
                // While the dialog is open the editor is locked and notes are hidden.
                // CanceltheRevCmd and a successful edit-mode save both restore them.
                IsUnlocked = false;
                EditModeActive = true;
                AddModeActive = false;
                ShowNotesView = false;
                PrimaryCmd = ECammand;


                // For a command with the given spoken name, its RevMp3 fills the primary choice,
                // and a second scan finds the command named by its RevCmd and fills the opposite
                // choice. If several commands match, the last one wins. If none match, both
                // choices keep whatever they held before, which CanceltheRevCmd clears to empty.
                foreach (ECommand commandinlist in ECommands)
                {
                    if (commandinlist.SpknCmd == PrimaryCmd)
                    {
                        ESelectedPrimaryMp3 = commandinlist.RevMp3;

                        var oppcommand = commandinlist.RevCmd;
                        foreach (ECommand commandinlist2 in ECommands)
                        {
                            if (commandinlist2.SpknCmd == oppcommand)
                            {
                                ESelectedOppositeMp3 = commandinlist2.RevMp3;
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Validates the reverse-command dialog and saves it. In edit mode both sound files are
        /// required, and on success they are written back to the primary command and to the command
        /// named by its RevCmd.
        /// </summary>
        private void SaveRevCmdChoice()
        {
            // Outside edit mode, a new pair: a missing reverse command is reported, a chosen one
            // is paired with the command.
            if (!EditModeActive)
            {
                if (ESelectedRevCmd == null)
                {
                    ErrorMessage = Properties.Resources.ErrorRevCmdMissing;
                    ShowErrorMessage = true;
                }
                else
                {
                    // The returned task is discarded rather than awaited, so this method returns
                    // before SaveReverseCommandAsync finishes, and no view flags are changed here.
                    _ = SaveReverseCommandAsync();
                }
            }
            else
            {
                // Only one error shows at a time: a missing primary file is reported before the
                // opposite one is checked. A value made only of spaces counts as missing.
                if (string.IsNullOrWhiteSpace(ESelectedPrimaryMp3))
                {

                    ErrorMessage = Properties.Resources.ErrorPrimaryRevMp3;
                    ShowErrorMessage = true;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(ESelectedOppositeMp3))
                    {
                        ErrorMessage = Properties.Resources.ErrorOpporiteRevMp3;
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        // The view is closed before the values are written. The writes use the
                        // same name lookup as AddRevCmd, so the opposite file is stored only on a
                        // command whose spoken name equals the primary's RevCmd.
                        // RefreshAfterActionEdit runs after all writes.
                        ShowErrorMessage = false;
                        ShowRevCmdView = false;
                        IsUnlocked = true;
                        EditModeActive = false;
                        AddModeActive = true;
                        ShowNotesView = true;

                        foreach (ECommand commandinlist in ECommands)
                        {
                            if (commandinlist.SpknCmd == PrimaryCmd)
                            {
                                commandinlist.RevMp3 = ESelectedPrimaryMp3;

                                var oppcommand = commandinlist.RevCmd;
                                foreach (ECommand commandinlist2 in ECommands)
                                {
                                    if (commandinlist2.SpknCmd == oppcommand)
                                    {
                                        commandinlist2.RevMp3 = ESelectedOppositeMp3;
                                    }
                                }
                            }
                        }
                        RefreshAfterActionEdit();
                    }
                }

            }
        }

        /// <summary>
        /// In each command flagged HasRevAction, removes the main-command actions whose value is
        /// PrimaryCmd, so PrimaryCmd must already be set, as AddRevCmd does. Commands without the
        /// flag are not searched, and the flag itself is left as it was.
        /// </summary>
        private void RemovePrimaryCmdRevActions()
        {
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.HasRevAction)
                {
                    // The action list is copied because actions are removed from it while it is
                    // iterated.
                    var action_popped = commandinlist.ActionList.ToList();
                    foreach (ECommand.EAction action in action_popped)
                    {
                        if (action.EType == Properties.Resources.MainCmdPrefix)
                        {
                            if (action.EValue == PrimaryCmd)
                            {
                                commandinlist.ActionList.Remove(action);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the add-sub-command view for the selected command. ESelectedMainCmd is a
        /// placeholder that only carries the parent's spoken name for SaveNewSimCmd and is not
        /// added to ECommands. While IsWGILocked is set it only shows the locked help.
        /// </summary>
        private void StartNewSimCmd()
        {
            if (IsWGILocked)
            {
                HelpContent = Properties.Resources.HelpLocked;
            }
            else
            {
                HelpContent = string.Format(Properties.Resources.HelpAddSimCmd);
                ESelectedMainCmd = new ECommand
                {
                    SpknCmd = Properties.Resources.CmdCatSimUnspec,
                    Cat = Properties.Resources.CmdCatSimUnspec,
                    SimCmd = true,
                    Partof = Properties.Resources.CmdCatSimUnspec,
                    HasSimCmds = false,
                    ActionList = new ObservableCollection<ECommand.EAction>(),
                };
                // The spoken name set in the initializer is replaced with the selected command's
                // name, so the placeholder stands for the parent, while its other fields keep the
                // unspecified values.
                ESelectedMainCmd.SpknCmd = ESelectedCmd.SpknCmd;
                IsSimCmdEditActive = true;
                ShowAddSimCmdView = true;
                IsUnlocked = false;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = false;
                // The key is cleared so that SaveNewSimCmd rejects the save until a key is typed.
                ESelectedKey = string.Empty;
            }
        }

        /// <summary>
        /// Checks the typed key, then adds a new sub-command named from the parent's name and the
        /// key, marks the selected command as its parent, and selects the new sub-command.
        /// StartNewSimCmd must run first so that ESelectedMainCmd holds the parent name.
        /// </summary>
        private void SaveNewSimCmd()
        {
            if (IsWGILocked)
            {
                HelpContent = Properties.Resources.HelpLocked;
            }
            else
            {
                // The key must be non-blank and have no leading or trailing whitespace, checked in
                // that order. For example, "" or "  " gives ErrorActionNoKey, " Fast" gives
                // ErrorActionNoBefore, "Fast " gives ErrorActionNoAfter, and "Fast Mode" passes
                // because inner spaces are allowed.
                if (string.IsNullOrWhiteSpace(ESelectedKey))
                {
                    ErrorMessage = Properties.Resources.ErrorActionNoKey;
                    ShowErrorMessage = true;
                }
                else if (ESelectedKey != ESelectedKey.TrimStart())
                {
                    ErrorMessage = Properties.Resources.ErrorActionNoBefore;
                    ShowErrorMessage = true;
                }
                else if (ESelectedKey != ESelectedKey.TrimEnd())
                {
                    ErrorMessage = Properties.Resources.ErrorActionNoAfter;
                    ShowErrorMessage = true;
                }
                else
                {
                    HelpContent = string.Format(Properties.Resources.HelpSimCmdAdded);
                    ShowAddSimCmdView = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    // The parent is updated while ESelectedCmd still refers to it. HasSimCmds is
                    // set and Partof emptied so the parent is not itself taken for a sub-command.
                    // These lines must stay before ESelectedCmd is reassigned below.
                    ESelectedCmd.HasSimCmds = true;
                    ESelectedCmd.Partof = string.Empty;

                    // With parent "Open" and key "Fast", the sub-command gets spoken name
                    // "Open-Fast" and Partof "Open", the form DuptheCmd relies on when it cuts the
                    // key back out.
                    ECommand NewSimCmd = new ECommand
                    {
                        SpknCmd = string.Join("-", ESelectedMainCmd.SpknCmd, ESelectedKey),
                        Cat = Properties.Resources.CmdCatSimUnspec,
                        SimCmd = true,
                        Partof = ESelectedMainCmd.SpknCmd,
                        HasSimCmds = false,
                        ActionList = new ObservableCollection<ECommand.EAction>(),
                    };
                    ECommands.Add(NewSimCmd);
                    // From here on, ESelectedCmd is the new sub-command, not the parent.
                    ESelectedCmd = NewSimCmd;
                    RefreshCmdsPartOfSimCmd();
                    ShowSaveButton = false;
                }
            }
        }

        /// <summary>
        /// Opens the sub-command view in edit mode for the selected sub-command. The placeholder
        /// takes the selected command's Partof as the parent name, so ESelectedCmd must be a
        /// sub-command. The key field starts empty and must be typed again before SaveEditedSimCmd
        /// accepts it.
        /// </summary>
        private void AddSimCmd()
        {
            ShowNotesView = false;
            ShowAddSimCmdView = true;
            IsUnlocked = false;
            EditModeActive = true;
            AddModeActive = false;

            ESelectedMainCmd = new ECommand
            {
                SpknCmd = Properties.Resources.CmdCatSimUnspec,
                Cat = Properties.Resources.CmdCatSimUnspec,
                SimCmd = true,
                Partof = Properties.Resources.CmdCatSimUnspec,
                HasSimCmds = false,
                ActionList = new ObservableCollection<ECommand.EAction>(),
            };
            ESelectedKey = string.Empty;
            ESelectedMainCmd.SpknCmd = ESelectedCmd.Partof;
        }

        /// <summary>
        /// After the same key checks as SaveNewSimCmd, renames the selected sub-command to
        /// parent-key and sets its Partof to the parent name kept in ESelectedMainCmd.
        /// </summary>
        private void SaveEditedSimCmd()
        {
            // Unlike SaveNewSimCmd, this test lets a key of only spaces through, but such a key
            // then fails the TrimStart test. For example, "   " trims to "", so it gives
            // ErrorActionNoBefore rather than ErrorActionNoKey.
            if (string.IsNullOrEmpty(ESelectedKey))
            {
                ErrorMessage = Properties.Resources.ErrorActionNoKey;
                ShowErrorMessage = true;
            }
            else if (ESelectedKey != ESelectedKey.TrimStart())
            {
                ErrorMessage = Properties.Resources.ErrorActionNoBefore;
                ShowErrorMessage = true;
            }
            else if (ESelectedKey != ESelectedKey.TrimEnd())
            {
                ErrorMessage = Properties.Resources.ErrorActionNoAfter;
                ShowErrorMessage = true;
            }
            else
            {
                ShowAddSimCmdView = false;
                ShowSimCmdStuff = true;
                ShowCmdStuff = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                // With parent "Open" and key "Slow", a sub-command named "Open-Fast" becomes
                // "Open-Slow". Only this command's spoken name and Partof change.
                ESelectedCmd.SpknCmd = string.Join("-", ESelectedMainCmd.SpknCmd, ESelectedKey);
                ESelectedCmd.Partof = ESelectedMainCmd.SpknCmd;
                RefreshCmdsPartOfSimCmd();
            }
        }

        /// <summary>
        /// Closes the sub-command view, drops the placeholder parent and the typed key, and clears
        /// IsSimCmdEditActive.
        /// </summary>
        private void CanceltheSimCmd()
        {
            ShowAddSimCmdView = false;
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowNotesView = true;
            ESelectedMainCmd = null;
            ESelectedKey = string.Empty;
            IsSimCmdEditActive=false;
            HelpContent = string.Format(Properties.Resources.HelpNotes);
        }

        /// <summary>
        /// Removes the selected sub-command. If its parent then has none left, it clears the
        /// parent's HasSimCmds and resets the sub-command list. While IsWGILocked is set it only
        /// shows the locked help.
        /// </summary>
        private void RemoveSimCommand()
        {
            if (IsWGILocked)
            {
                HelpContent = Properties.Resources.HelpLocked;
            }
            else
            {
                // The parent name goes into the field daMainCmd before the removal, because
                // CheckeCommandsfoSimCmds takes no argument and reads that field.
                daMainCmd = ESelectedCmd.Partof;
                ECommands.Remove(ESelectedCmd);
                // When no sub-command remains, CheckeCommandsfoSimCmds also sets ShowSaveButton to
                // true. Every command whose spoken name equals the parent name then has its flag
                // cleared.
                if (!CheckeCommandsfoSimCmds())
                {

                    foreach (ECommand commandinlist in ECommands)
                    {
                        if (commandinlist.SpknCmd.Equals(daMainCmd))
                        {
                            commandinlist.HasSimCmds = false;
                        }
                    }
                    IsSimCmdEditActive = false;
                    ResetSimCmdList();
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any command's Partof equals daMainCmd (exact and
        /// case-sensitive), so daMainCmd must be set first. When it returns false it also shows the
        /// save button.
        /// </summary>
        public bool CheckeCommandsfoSimCmds()
        {
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.Partof.Equals(daMainCmd))
                {
                    return true;
                }
            }

            ShowSaveButton = true;
            return false;
        }


        /// <summary>
        /// Reports whether the chosen Xbox button, with the chosen press type, clashes with a
        /// command already in ECommands. Buttons match ignoring case, and each matching command
        /// adds a clash entry or a harmless entry to usedWarning. Only clash entries decide the
        /// result, so an empty collection, no match, or no type toggle gives false.
        /// </summary>
        public bool CheckDuplicateXBoxBtn()
        {
            List<string> usedWarning = new List<string>();
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.XBoxButton != null)
                {
                    if (commandinlist.XBoxButton.Equals(CBBXboxButton, StringComparison.OrdinalIgnoreCase))
                    {
                        // With press chosen, any match whose type is press, hold or release is a
                        // clash, because the first test and the hold-or-release test both add
                        // WarningDup. Only a match with some other type, such as none, is marked
                        // harmless.
                        if (PressTypeToggle)
                        {
                            if(commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            else
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }
                            
                        }
                        // Hold and release may share a button. With hold chosen, an existing hold
                        // or press clashes and an existing release is harmless, and the release
                        // case below mirrors this. For example, a command on button "A" set to
                        // hold lets a new release command use "A" (false) but not a new press
                        // command (true).
                        if (HoldTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }
                        }
                        if (ReleaseTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }

                        }
                    }
                }
            }

            // Harmless entries never change the result; a single clash entry is enough for true.
            if (usedWarning.Contains(Properties.Resources.WarningDup))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the same rules as CheckDuplicateXBoxBtn when editing ESelectedCmd. At the first
        /// command whose button matches, it returns false if the chosen value equals the edited
        /// command's own Xbox button exactly, so keeping the current button is not reported as a
        /// clash, even when other commands share it.
        /// </summary>
        public bool CheckDuplicateXBoxBtnonEdit()
        {
            List<string> usedWarning = new List<string>();
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.XBoxButton != null)
                {
                    if (commandinlist.XBoxButton.Equals(CBBXboxButton, StringComparison.OrdinalIgnoreCase))
                    {
                        if(CBBXboxButton == ESelectedCmd.XBoxButton)
                        {
                            return false;
                        }
                        if (PressTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            else
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }

                        }
                        if (HoldTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }
                        }
                        if (ReleaseTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }

                        }
                    }
                }
            }

            if (usedWarning.Contains(Properties.Resources.WarningDup))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the same clash rules as CheckDuplicateXBoxBtn, comparing CBBJoyButton with each
        /// command's Joy1Button.
        /// </summary>
        public bool CheckDuplicateJoy1Btn()
        {
            List<string> usedWarning = new List<string>();
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.Joy1Button != null)
                {
                    if (commandinlist.Joy1Button.Equals(CBBJoyButton, StringComparison.OrdinalIgnoreCase))
                    {
                        if (PressTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            else
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }

                        }
                        if (HoldTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }
                        }
                        if (ReleaseTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }

                        }
                    }
                }
            }

            if (usedWarning.Contains(Properties.Resources.WarningDup))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The edit form of CheckDuplicateJoy1Btn returns false at the first matching command when
        /// CBBJoyButton equals ESelectedCmd's own Joy1Button exactly, and otherwise applies the
        /// same clash rules.
        /// </summary>
        public bool CheckDuplicateJoy1BtnonEdit()
        {
            List<string> usedWarning = new List<string>();
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.Joy1Button != null)
                {
                    if (commandinlist.Joy1Button.Equals(CBBJoyButton, StringComparison.OrdinalIgnoreCase))
                    {
                        if (CBBJoyButton == ESelectedCmd.Joy1Button)
                        {
                            return false;
                        }
                        if (PressTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            else
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }

                        }
                        if (HoldTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }
                        }
                        if (ReleaseTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }

                        }
                    }
                }
            }

            if (usedWarning.Contains(Properties.Resources.WarningDup))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the same clash rules to each command's Joy2Button. Joystick one and joystick two
        /// are checked separately even though both read the one CBBJoyButton input.
        /// </summary>
        public bool CheckDuplicateJoy2Btn()
        {
            List<string> usedWarning = new List<string>();
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.Joy2Button != null)
                {
                    if (commandinlist.Joy2Button.Equals(CBBJoyButton, StringComparison.OrdinalIgnoreCase))
                    {
                        if (PressTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            else
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }

                        }
                        if (HoldTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }
                        }
                        if (ReleaseTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }

                        }
                    }
                }
            }

            if (usedWarning.Contains(Properties.Resources.WarningDup))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The edit form for joystick two returns false at the first match when CBBJoyButton equals
        /// ESelectedCmd's own Joy2Button exactly.
        /// </summary>
        public bool CheckDuplicateJoy2BtnonEdit()
        {
            List<string> usedWarning = new List<string>();
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.Joy2Button != null)
                {
                    if (commandinlist.Joy2Button.Equals(CBBJoyButton, StringComparison.OrdinalIgnoreCase))
                    {
                        if (CBBJoyButton == ESelectedCmd.Joy2Button)
                        {
                            return false;
                        }
                        if (PressTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            else
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }

                        }
                        if (HoldTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }
                        }
                        if (ReleaseTypeToggle)
                        {
                            if (commandinlist.BtnType == Properties.Resources.BtnMainUp || commandinlist.BtnType == Properties.Resources.BtnMainPress)
                            {
                                usedWarning.Add(Properties.Resources.WarningDup);
                            }
                            if (commandinlist.BtnType == Properties.Resources.BtnMainHold)
                            {
                                usedWarning.Add(Properties.Resources.WarningDupSafe);
                            }

                        }
                    }
                }
            }

            if (usedWarning.Contains(Properties.Resources.WarningDup))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true when any command's spoken name equals ESelectedKey ignoring case, so "open"
        /// matches "Open". An empty collection gives false. Sub-commands are stored as parent-key,
        /// so a bare key is compared with those full names.
        /// </summary>
        public bool CheckDuplicateCmdName()
        {
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.SpknCmd.Equals(ESelectedKey, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares the edited name with every command, ignoring case. At the first match the
        /// result depends only on whether CmdBeingEdited's name equals ESelectedCmd's exactly: an
        /// unchanged name gives false, so a command is not flagged for matching itself.
        /// </summary>
        public bool CheckDuplicateCmdNameonEdit()
        {
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.SpknCmd.Equals(CmdBeingEdited.SpknCmd, StringComparison.OrdinalIgnoreCase))
                {
                    if (CmdBeingEdited.SpknCmd == ESelectedCmd.SpknCmd)
                    {
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when CmdBeingDuplicated's name matches any command, ignoring case.
        /// DuptheCmd adds CmdBeingDuplicated to ECommands, after which the copy would match itself,
        /// so the check is only meaningful before that call.
        /// </summary>
        public bool CheckDuplicateDupCmdName()
        {
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.SpknCmd.Equals(CmdBeingDuplicated.SpknCmd, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true when any entry in Modes has a ModeName equal to ESelectedModeName, ignoring
        /// case.
        /// </summary>
        public bool CheckDuplicateModeName()
        {
            foreach (GPDetail modeinlist in Modes)
            {
                if (modeinlist.ModeName.Equals(ESelectedModeName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Works like CheckDuplicateModeName, but at the first match returns false if
        /// ESelectedModeName equals ModeBeingEdited's name exactly, so saving a mode under its
        /// current name passes.
        /// </summary>
        public bool CheckDuplicateModeNameOnEdit()
        {
            foreach (GPDetail modeinlist in Modes)
            {
                if (modeinlist.ModeName.Equals(ESelectedModeName, StringComparison.OrdinalIgnoreCase))
                {
                    if (ESelectedModeName == ModeBeingEdited.ModeName) { return false; }
                    return true;
                }

            }
            return false;
        }

    }
}
