/*
 * Handles the command editor's add, edit, duplicate and remove flows for spoken commands and their
 * actions. Each flow first sets view flags such as ShowAddCmdView, EditModeActive, AddModeActive,
 * IsUnlocked and ShowNotesView to open a panel. A Perform...Validations method then checks the
 * form in a fixed order and, on the first failure, sets ErrorMessage and ShowErrorMessage; only
 * when every check passes does DoAdd, DoEdit or DuptheCmd change ECommands. Editing works on a
 * copy held in CmdBeingEdited, so the selected command keeps its old name until DoEdit, which
 * needs that old name to rename references. Removing an action may delete its sound file from
 * Globals.SoundsFolder, and inserting an execute-command action stores a delay computed by
 * ExecuteCMD; ButtonRemove, AddCategory and EditCmd only set HelpContent while IsWGILocked is
 * true.
 */
using Microsoft.Win32;
using PluginDesigner.Models;
using PluginDesigner.Services;
using PluginDesigner.Views;
using SharpDX.DirectInput;
using SharpDX.XInput;
using SimpleWPF.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        #region Button Remove Command
        /// <summary>
        /// Removes ESelectedAction from ESelectedCmd, clears a flag for some action types, may
        /// delete a sound file, and then calls RefreshAfterActionEdit. ESelectedCmd and
        /// ESelectedAction must both be non-null, since both are dereferenced without a check.
        /// </summary>
        private void ButtonRemove()
        {
            if (IsWGILocked == false)
            {
                // The change-mode actions clear HasChangeMode on removal; a command holds only one
                // of them.
                if (ESelectedAction.EType == TextCommandPlayerKey)
                {
                    // Reset toggle after removal
                    ESelectedCmd.HasChangeMode = false;
                    ESelectedCmd.ActionList.Remove(ESelectedAction);
                    RefreshAfterActionEdit();
                }
                else if (ESelectedAction.EType == TextCommandPlayerJAW)
                {
                    // Reset toggle after removal
                    ESelectedCmd.HasChangeMode = false;
                    ESelectedCmd.ActionList.Remove(ESelectedAction);
                    RefreshAfterActionEdit();
                }
                else if (ESelectedAction.EType == TextCommandChangeMode)
                {
                    // Reset toggle after removal
                    ESelectedCmd.HasChangeMode = false;
                    ESelectedCmd.ActionList.Remove(ESelectedAction);
                    RefreshAfterActionEdit();
                }
                else if (ESelectedAction.EType == TextCommandSound)
                {
                    // Counts references to this sample inside the selected command only. For
                    // example, two sound actions with the same file name give 2, and then the file
                    // is kept and only the action is removed.
                    int count = 0;
                    foreach (ECommand.EAction LItem in ESelectedCmd.ActionList)
                    {
                        //Check how many items in this list matches this mp3 sample
                        if (LItem.EValue == ESelectedAction.EValue)
                        {
                            count++;
                        }
                    }

                    if (count == 1) //Only one use of this mp3 in the selected command
                    {
                        // The sample path is the action's EValue joined onto Globals.SoundsFolder,
                        // so EValue holds a file name relative to that folder.
                        string mp3samplename = ESelectedAction.EValue;
                        string mp3samplelocation = Path.Combine(Globals.SoundsFolder, mp3samplename);
                        bool deletemp3 = false;

                        // Scans every command in ECommands for any action whose EValue equals this
                        // sample name, with ESelectedAction still in its list during the scan.
                        // ToList walks a copy of each list.
                        foreach (ECommand LItem2 in ECommands)
                        {
                            foreach (ECommand.EAction LItem in LItem2.ActionList.ToList())
                            {
                                //This mp3 is used by a command
                                if (LItem.EValue == ESelectedAction.EValue)
                                {
                                    deletemp3 = true;
                                }
                            }
                        }

                        // When deletemp3 is true the file stays on disk; only a false flag leads
                        // to File.Delete below.
                        if (deletemp3 == true)
                        {
                            //Skip deletion as this mp3 is still in use
                            ESelectedCmd.ActionList.Remove(ESelectedAction);
                        }
                        else
                        { //Delete and take it off the command list
                        // A file that is already missing is not an error, and the action is still
                        // removed.
                        if (File.Exists(mp3samplelocation))
                        {
                            // Only IOException is caught and reported through
                            // Globals.Errors.IOError, after which the action is still removed. Any
                            // other exception from File.Delete leaves the method before the
                            // removal and the refresh.
                            try
                            {
                                File.Delete(mp3samplelocation);
                            }
                            catch (IOException iox)
                            {
                                Globals.Errors.IOError(iox.Message, mp3samplelocation);
                            }
                        }
                        ESelectedCmd.ActionList.Remove(ESelectedAction);

                        }
                    }
                    else
                    {
                        ESelectedCmd.ActionList.Remove(ESelectedAction);
                    }
                    // One refresh covers all three sound paths above.
                    RefreshAfterActionEdit();
                }
                else if (ESelectedAction.EType == TextCommandExecuteCmd)
                {
                    // Reset toggle after removal
                    ESelectedCmd.HasRevAction = false;
                    // The execute-command action resets HasRevAction, not HasChangeMode, before
                    // removal.
                    ESelectedCmd.ActionList.Remove(ESelectedAction);
                    RefreshAfterActionEdit();
                }
                else
                {
                    // All other action types are removed with no flag or file changes.
                    ESelectedCmd.ActionList.Remove(ESelectedAction);
                    RefreshAfterActionEdit();
                }
            }
            else
            {
                // While locked, nothing changes but the help text.
                HelpContent = WindowsGameInterfaceLockedError;
            }
        }
        #endregion

        #region Add Spoken Command Mode Commands
        //View the Add Popup
        private void ButtonAddAction()
        {
            // Opening the add-action panel needs a selected command; without one, only the error
            // help text is shown.
            if (ESelectedCmd != null)
            {
                ShowNotesView = false;
                EditModeActive = false;
                AddModeActive = true;
                IsUnlocked = false;
                // A fresh blank action becomes the selection, so the panel fills a new object
                // instead of changing the previously selected action. Repeat, key and random-mp3
                // choice are reset so values from an earlier add don't carry over.
                ESelectedAction = new ECommand.EAction();
                HelpContent = string.Format(AddSpokenCommandModeHelper);
                Repeat = 0;
                ESelectedKey = string.Empty;
                IsRandomMp3Checked = false;
                ShowMp3View = true;
            }
            else
            {
                HelpContent = NoCategorySelectedError;
            }
        }

        #endregion
        #region Execute Command Mode

        /// <summary>
        /// Estimates the run time of ESelectedExecCmd by summing a cost per action, and stores the
        /// total in ECDelay for InsertCMD. Key actions cost 26 per press plus any hold beyond the
        /// default 5, bar actions cost 80, pauses cost their value plus 15, and typed text costs 26
        /// per character. Example: a key press with EHold 7 and ERepeat 3 gives 26 + 2 + 52 = 80;
        /// adding the final 44 makes ECDelay 124. An empty action list gives 44.
        /// </summary>
        private void ExecuteCMD()
        {
            int LTotalExt = 0;
            foreach (ECommand.EAction LItem in ESelectedExecCmd.ActionList)
            {
                // Each case is a guard on LItem.EType, tested top to bottom. The first match wins,
                // and a type with no case adds nothing to the total.
                switch (LItem.EType)
                {
                    case var _ when LItem.EType == TextCommandControlCharacterKeyHold:
                        LTotalExt += 26;
                        // An EHold below 5 makes this term negative and lowers the total. An
                        // ERepeat of 1 adds no extra presses, while 0 subtracts 26.
                        LTotalExt += (LItem.EHold - 5) ; //Remove the default 5
                        LTotalExt += (LItem.ERepeat - 1) * 26;
                        break;
                    case var _ when LItem.EType == TextCommandControlCharacterWizardActive:
                        LTotalExt += 26;
                        break;
                    case var _ when LItem.EType == TextCommandControlCharacterHelpCharacter:
                        LTotalExt += 26;
                        break;
                    case var _ when LItem.EType == TextCommandControlCharacterConfidenceLogic:
                        LTotalExt += 26;
                        // EValue is a comma-separated list here, and zero-based fields 4 and 5 are
                        // read as threshold and retry. It needs at least six fields and both must
                        // parse as integers, or the indexing or Convert.ToInt32 throws. Example:
                        // threshold 10, retry 2 and EHold 5 give 26 + 10 + 0 + 2 + 26 = 64.
                        string confidenceThreshold = LItem.EValue.Split(',')[4];
                        string confidenceRetry = LItem.EValue.Split(',')[5];
                        int Threshold = Convert.ToInt32(confidenceThreshold);
                        int Retry = Convert.ToInt32(confidenceRetry);
                        LTotalExt += Threshold;
                        LTotalExt += LItem.EHold - 5; //Remove the default 5
                        LTotalExt += Retry;
                        LTotalExt += 26;
                        break;
                    case var _ when LItem.EType == TextCommandControlCharacterKeyPress:
                        LTotalExt += 26;
                        LTotalExt += (LItem.EHold - 5) ; //Remove the default 5
                        LTotalExt += (LItem.ERepeat - 1) * 26;
                        break;
                    case var _ when LItem.EType == TextCommandControlCharacterVoiceCommands:
                        LTotalExt += 26;
                        break;
                    case var _ when LItem.EType == TextCommandControlCharacterCommandeering:
                        LTotalExt += 26;
                        break;
                    // A repeat action costs 26 for its first run plus 26 for each further one, so
                    // ERepeat 4 gives 104.
                    case var _ when LItem.EType == TextCommandRepeat:
                        LTotalExt += 26;
                        LTotalExt += ((LItem.ERepeat - 1) * 26);
                        break;
                    // Each bar action costs a flat 80, whatever its value.
                    case var _ when LItem.EType == TextCommandHBarSpokenCommands:
                        LTotalExt += 80;
                        break;
                    case var _ when LItem.EType == TextCommandMBarSpokenCommands:
                        LTotalExt += 80;
                        break;
                    case var _ when LItem.EType == TextCommandResultsBar:
                        LTotalExt += 80;
                        break;
                    case var _ when LItem.EType == TextCommandHBarCommandeering:
                        LTotalExt += 80;
                        break;
                    case var _ when LItem.EType == TextCommandMBarCommandeering:
                        LTotalExt += 80;
                        break;
                    case var _ when LItem.EType == TextCommandHBarKeyNames:
                        LTotalExt += 80;
                        break;
                    case var _ when LItem.EType == TextCommandMBarKeyNames:
                        LTotalExt += 80;
                        break;
                    case var _ when LItem.EType == TextCommandPause:
                        // The pause length is EValue itself. A non-numeric value makes
                        // Convert.ToInt32 throw FormatException, while a null string converts to
                        // 0.
                        LTotalExt += Convert.ToInt32(LItem.EValue);
                        LTotalExt += 15;
                        break;
                    case var _ when LItem.EType == TextCommand:
                        // Typed text costs 26 per character, so "go" adds 52 and an empty string
                        // adds nothing.
                        string LDesk = LItem.EValue;
                        for (int i = 0; i < LDesk .Length; i++)
                        {
                            LTotalExt += 26;
                        }
                        break;
                    case var _ when LItem.EType == TextCommandExecuteCmd:
                        // A nested execute action adds its EHold, which InsertCMD set to that
                        // command's own ECDelay when it was inserted. Nested run times therefore
                        // add up without walking the other command's actions again.
                        LTotalExt += LItem.EHold;
                        break;
                    case var _ when LItem.EType == TextCommandSound:
                        // A sound action costs a flat 26, however long the sample is.
                        LTotalExt += 26;
                        break;
                }
            }
            // The fixed 44 is added once per call, even for an empty list.
            LTotalExt += 44;
            // ECDelay is shared state that InsertCMD reads right after this call.
            ECDelay = LTotalExt;
        }
        //Add from Execute Window
        private void InsertCMD()
        {
            // Needs a command chosen in the execute window; without one, the error panel is shown
            // and nothing is added. ESelectedCmd, which receives the new action, is not
            // null-checked here.
            if (ESelectedExecCmd != null)
            {
                HelpContent = string.Format(ExecutingCommandModeHelper);
                // Must run before the action is built so that ECDelay holds the delay of
                // ESelectedExecCmd and not a value left from an earlier call.
                ExecuteCMD();
                // The action refers to the other command by its spoken name in EValue, which is
                // why DoEdit rewrites such EValues when a command is renamed. ERepeat takes the
                // Repeat value from the panel.
                ECommand.EAction LAction = new() { EType = TextCommandExecuteCmd, EValue = ESelectedExecCmd.SpknCmd, EHold = ECDelay, ERepeat = Repeat };
                ESelectedCmd.ActionList.Add(LAction);
                // The new action becomes the selection, so ButtonRemove would act on it next.
                ESelectedAction = LAction;
                ShowExecuteCmdView = false;
                IsUnlocked = true;
                //Switch to Command Add 
                EditModeActive = false;
                AddModeActive = true;

                //Then Load the Note Panel
                ShowNotesView = true;
                RefreshAfterActionEdit();
            }
            else
            {
                ErrorMessage = NoCategoryAddedError;
                ShowErrorMessage = true;
            }
        }

        //Check whether the selected command holds a change mode action
        private bool HasChangeModeAction()
        {
            // Returns true at the first action of the change-mode, player key, player JAW or
            // control character background types; an empty list gives false. ESelectedCmd must be
            // non-null.
            foreach (ECommand.EAction LItem in ESelectedCmd.ActionList)
            {
                if (LItem.EType == TextCommandChangeMode || LItem.EType == TextCommandPlayerKey || LItem.EType == TextCommandPlayerJAW || LItem.EType == TextCommandControlCharacterBackground)
                {
                    return true;
                }
            }
            return false;
        }
        
        #endregion




        #region Add Command Mode
        //View the Add Popup
        private void AddCategory()
        {
            // Resets the add-command form only while unlocked; otherwise only the help text
            // changes.
            if (IsWGILocked == false)
            {               
                    // Clears the category inputs and resets every controller field. The form then
                    // starts with None chosen, no button, no press type and zeroed X and Y scales,
                    // whatever the last add or edit left behind.
                    ClearCategoryItems();
                    ESelectedKey = string.Empty;
                    ShowAddCmdView = true;
                    IsUnlocked = false;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = false;
                    ShowErrorMessage = false;
                    ShowCBBBox = false;
                    NoneToggle = true;
                    XBoxToggle = false;
                    Joy1Toggle = false;
                    Joy2Toggle = false;
                    ReleaseTypeToggle = false;
                    HoldTypeToggle = false;
                    PressTypeToggle = false;
                    CBBJoyButton = string.Empty;
                    CBBXboxButton = string.Empty;
                    XScale = 0;
                    YScale = 0;
                    XScaleEnd = 0;
                    YScaleEnd = 0;
                    HelpContent = string.Format(ParamLimitMsg);
            }
            else
            {
                HelpContent = WindowsGameInterfaceLockedError;
            }
        }
        /// <summary>
        /// Checks the add form in a fixed order and stops at the first failure, so only that one
        /// message is shown; DoAdd runs only when every check passes. Example: " fire" passes the
        /// blank test and fails the leading-whitespace test, so SpknCmdWhitespaceFront is shown.
        /// </summary>
        private void PerformAddValidations()
        {
            // Catches null, empty and all-space names, so the trim checks below only see names
            // that have some visible character.
            if (string.IsNullOrWhiteSpace(ESelectedKey))
            {
                ErrorMessage = SpknCmdError;
                ShowErrorMessage = true;
            }
            else if (ESelectedKey != ESelectedKey.TrimStart())
            {
                ErrorMessage = SpknCmdWhitespaceFront;
                ShowErrorMessage = true;
            }
            else if (ESelectedKey != ESelectedKey.TrimEnd())
            {
                ErrorMessage = SpknCmdWhitespaceback;
                ShowErrorMessage = true;
            }
            else if (NewCat == null)
            {
                ErrorMessage = CatNameError;
                ShowErrorMessage = true;
            }
            else if (CheckDuplicateCmdName())
            {
                ErrorMessage = SpknCmdExistsError;
                ShowErrorMessage = true;
            }
            else if (TogglesEnabled == false)
            {
                ErrorMessage = TogglesNotSet;
                ShowErrorMessage = true;
            }
            else if (XBoxToggle == true)
            {
                // Only the first controller toggle that is on, in the order Xbox, Joy1, Joy2, is
                // checked; the Joy branches are not reached when Xbox is on.
                if (string.IsNullOrWhiteSpace(CBBXboxButton))
                {
                    ErrorMessage = XboxbuttonsMiss; //xboxbuttons missing
                    ShowErrorMessage = true;
                }
                else if (PressTypeToggle == false && HoldTypeToggle == false && ReleaseTypeToggle == false)
                {
                    ErrorMessage = ButtonPressionsNotSet; //Button pressions not selected
                    ShowErrorMessage = true;
                }
                else
                {
                    // The duplicate-button test runs last, once a button and a press type are
                    // known to be set.
                    if (CheckDuplicateXBoxBtn())
                    {
                        ErrorMessage = ControllerButtonDuplicationError; //ControllerButtonDuplicationError
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        DoAdd();
                    }
                }
            }
            else if (Joy1Toggle == true)
            {
                if (string.IsNullOrWhiteSpace(CBBJoyButton))
                {
                    ErrorMessage = Joy1buttonsMiss; //Joy1 buttons missing
                    ShowErrorMessage = true;
                }
                else if (PressTypeToggle == false && HoldTypeToggle == false && ReleaseTypeToggle == false)
                {
                    ErrorMessage = ButtonPressionsNotSet; //Button pressions not selected
                    ShowErrorMessage = true;
                }
                else
                {
                    if (CheckDuplicateJoy1Btn())
                    {
                        ErrorMessage = ControllerButtonDuplicationError; //ControllerButtonDuplicationError
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        DoAdd();
                    }
                }
            }
            else if (Joy2Toggle == true)
            {
                // Joy2 shares CBBJoyButton with Joy1 and reports the same Joy1buttonsMiss message
                // when it is blank.
                if (string.IsNullOrWhiteSpace(CBBJoyButton))
                {
                    ErrorMessage = Joy1buttonsMiss; //Joy1 buttons missing
                    ShowErrorMessage = true;
                }
                else if (PressTypeToggle == false && HoldTypeToggle == false && ReleaseTypeToggle == false)
                {
                    ErrorMessage = ButtonPressionsNotSet; //Button pressions not selected
                    ShowErrorMessage = true;
                }
                else
                {
                    if (CheckDuplicateJoy2Btn())
                    {
                        ErrorMessage = ControllerButtonDuplicationError; //ControllerButtonDuplicationError
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        DoAdd();
                    }
                }
            }

            else
            {
                // With no controller toggle on, the command is added without any button checks.
                DoAdd();
            }
        }
        /// <summary>
        /// Builds a new command from ESelectedKey, NewCat and the controller toggles, then adds it
        /// to ECommands. Call it only after PerformAddValidations passes, since NewCat is read here
        /// without a null check.
        /// </summary>
        private void DoAdd()
        {
            bool hascbb = false;
            string xboxbtn = string.Empty;
            string joy1btn = string.Empty;
            string joy2btn = string.Empty;
            string btntype = string.Empty;

            // HasCBB becomes true when any controller toggle is on. Joy1 and Joy2 both copy
            // CBBJoyButton, so each takes the same field value.
            if (XBoxToggle == true)
            {
                hascbb = true;
                xboxbtn = CBBXboxButton;
            }

            if (Joy1Toggle == true)
            {
                hascbb = true;
                joy1btn = CBBJoyButton;
            }

            if (Joy2Toggle == true)
            {
                hascbb = true;
                joy2btn = CBBJoyButton;
            }

            // The press-type checks run in order and each later one overwrites btntype. With
            // several toggles on, Release beats Hold and Hold beats Press; with none on, btntype
            // stays empty.
            if (PressTypeToggle == true)
            {
                btntype = ButtonPress;
            }

            if (HoldTypeToggle == true)
            {
                btntype = ButtonHold;
            }

            if (ReleaseTypeToggle == true)
            {
                btntype = ButtonRelease;
            }
            #region Command Base  
            // A new command starts as a complete, non-sim command with no sim parts and an empty
            // action list; actions are added afterwards.
            ECommand cmd = new()
            {
                SpknCmd = ESelectedKey,
                Cat = NewCat.CatName,
                SimCmd = false,
                Partof = Complete,
                HasSimCmds = false,
                HasCBB = hascbb,
                XBoxButton = xboxbtn,
                Joy1Button = joy1btn,
                Joy2Button = joy2btn,
                BtnType = btntype,
                ActionList = new ObservableCollection<ECommand.EAction>()
            };
            ECommands.Add(cmd);
            // Makes the new command the current item of CmdView right after it is added.
            CmdView.MoveCurrentTo(cmd);
            ShowAddCmdView = false;
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowNotesView = true;
            ShowErrorMessage = false;
            ShowNewActionHeader = true;
            HelpContent = string.Format(AddCommandModeHelper);
            #endregion
        }
        #endregion
        #region Edit Mode

        /// <summary>
        /// Opens the edit form for ESelectedCmd only while unlocked. The form edits CmdBeingEdited,
        /// a new command with the selected command's field values and an empty ActionList. The
        /// selected command keeps its old values until DoEdit copies the changes across.
        /// </summary>
        private void EditCmd()
        {
            if (IsWGILocked == false)
            {
                HelpContent = string.Format(ParamLimitMsg);
                ClearCategoryItems();
                ShowNewActionHeader = false;
                ShowNotesView = false;
                ShowEditCmdView = true;
                EditModeActive = true;
                AddModeActive = false;
                IsUnlocked = false;

                #region Command Base  
                ECommand cmd = new()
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
                    HasCBB = ESelectedCmd.HasCBB,
                    XBoxButton = ESelectedCmd.XBoxButton,
                    Joy1Button = ESelectedCmd.Joy1Button,
                    Joy2Button = ESelectedCmd.Joy2Button,
                    BtnType = ESelectedCmd.BtnType,
                    ActionList = new ObservableCollection<ECommand.EAction>()
                };
                CmdBeingEdited = cmd;

                // Controller toggles are restored from the stored buttons; a command without
                // controller buttons gets NoneToggle instead.
                if(CmdBeingEdited.HasCBB == true)
                {
                    if(CmdBeingEdited.XBoxButton != string.Empty)
                    {
                        XBoxToggle = true;
                        CBBXboxButton = CmdBeingEdited.XBoxButton;

                    }

                    if (CmdBeingEdited.Joy1Button != string.Empty)
                    {
                        Joy1Toggle =true;
                        CBBJoyButton = CmdBeingEdited.Joy1Button;
                    }

                    // Joy1 and Joy2 both load into CBBJoyButton, so when both are stored, the Joy2
                    // value is the one left in the field.
                    if (CmdBeingEdited.Joy2Button != string.Empty)
                    {
                        Joy2Toggle = true;
                        CBBJoyButton = CmdBeingEdited.Joy2Button;
                    }

                    // BtnType is compared with the same values that DoAdd and DoEdit write into
                    // it.
                    if(CmdBeingEdited.BtnType == ButtonPress)
                    {
                        PressTypeToggle = true;
                    }

                    if (CmdBeingEdited.BtnType == ButtonHold)
                    {
                        HoldTypeToggle = true;
                    }

                    if (CmdBeingEdited.BtnType == ButtonRelease)
                    {
                        ReleaseTypeToggle =true;
                    }

                    ShowCBBBox = true;
                }
                else
                {
                    NoneToggle = true;
                }

                // Finds the category by name. If several categories share the name, the last one
                // wins; if none match, this loop leaves NewCat unchanged.
                foreach (Category pl in ECategories)
                {
                    if (pl.CatName == ESelectedCmd.Cat)
                    {
                        NewCat = pl;
                    }
                }
                #endregion
            }
            else
            {
                HelpContent = WindowsGameInterfaceLockedError;
            }
        }

        /// <summary>
        /// Runs the same check chain as PerformAddValidations, but on CmdBeingEdited.SpknCmd, with
        /// edit-specific whitespace messages and on-edit duplicate tests. Here TogglesEnabled is
        /// tested before the duplicate name, so a form with both faults shows TogglesNotSet, where
        /// the add chain would show SpknCmdExistsError.
        /// </summary>
        private void PerformEditValidations()
        {
            if (string.IsNullOrWhiteSpace(CmdBeingEdited.SpknCmd))
            {
                ErrorMessage = SpknCmdError;
                ShowErrorMessage = true;
            }
            else if (CmdBeingEdited.SpknCmd != CmdBeingEdited.SpknCmd.TrimStart())
            {
                ErrorMessage = SpknCmdWhitespaceFrontedit;
                ShowErrorMessage = true;
            }
            else if (CmdBeingEdited.SpknCmd != CmdBeingEdited.SpknCmd.TrimEnd())
            {
                ErrorMessage = SpknCmdWhitespacebackedit;
                ShowErrorMessage = true;
            }
            
            else if (NewCat == null)
            {
                ErrorMessage = CatNameError;
                ShowErrorMessage = true;
            }
            else if (TogglesEnabled == false)
            {
                ErrorMessage = TogglesNotSet;
                ShowErrorMessage = true;
            }
            else if (CheckDuplicateCmdNameonEdit())
            {
                ErrorMessage = SpknCmdExistsError;
                ShowErrorMessage = true;
            }                  
            else if (XBoxToggle == true)
            {
                if (string.IsNullOrWhiteSpace(CBBXboxButton))
                {
                    ErrorMessage = XboxbuttonsMiss; //xboxbuttons missing
                    ShowErrorMessage = true;
                }
                else if (PressTypeToggle == false && HoldTypeToggle == false && ReleaseTypeToggle == false)
                {
                    ErrorMessage = ButtonPressionsNotSet; //Button pressions not selected
                    ShowErrorMessage = true;
                }
                else
                {
                    // The on-edit variant is used here, while the add and duplicate chains call
                    // CheckDuplicateXBoxBtn.
                    if (CheckDuplicateXBoxBtnonEdit())
                    {
                        ErrorMessage = ControllerButtonDuplicationError; //ControllerButtonDuplicationError
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        DoEdit();
                    }                 
                }
            }
            else if (Joy1Toggle == true)
            {
                if (string.IsNullOrWhiteSpace(CBBJoyButton))
                {
                    ErrorMessage = Joy1buttonsMiss; //Joy1 buttons missing
                    ShowErrorMessage = true;
                }
                else if (PressTypeToggle == false && HoldTypeToggle == false && ReleaseTypeToggle == false)
                {
                    ErrorMessage = ButtonPressionsNotSet; //Button pressions not selected
                    ShowErrorMessage = true;
                }
                else
                {
                    if (CheckDuplicateJoy1BtnonEdit())
                    {
                        ErrorMessage = ControllerButtonDuplicationError; //ControllerButtonDuplicationError
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        DoEdit();
                    }                 
                }
            }
            else if (Joy2Toggle == true)
            {
                if (string.IsNullOrWhiteSpace(CBBJoyButton))
                {
                    ErrorMessage = Joy1buttonsMiss; //Joy1 buttons missing
                    ShowErrorMessage = true;
                }
                else if (PressTypeToggle == false && HoldTypeToggle == false && ReleaseTypeToggle == false)
                {
                    ErrorMessage = ButtonPressionsNotSet; //Button pressions not selected
                    ShowErrorMessage = true;
                }
                else
                {
                    if (CheckDuplicateJoy2BtnonEdit())
                    {
                        ErrorMessage = ControllerButtonDuplicationError; //ControllerButtonDuplicationError
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        DoEdit();
                    }            
                }
            }

            else
            {
                DoEdit();
            }
        }

        /// <summary>
        /// Applies the edit form to ESelectedCmd. The reference updates must come first, because
        /// every match below compares with ESelectedCmd.SpknCmd, the old name, which is only
        /// overwritten near the end. Only the spoken name, category and controller fields are
        /// copied back from the form.
        /// </summary>
        private void DoEdit()
        {
            // Update any actions that execute the command being renamed.
            foreach (ECommand LCmds in ECommands)
            {
                
                    // Every execute-command action in every command that names the old spoken name
                    // is switched to the new one, so those actions keep pointing at this command.
                    foreach (ECommand.EAction LItem in LCmds.ActionList.ToList())
                    {
                        if (LItem.EType == TextCommandExecuteCmd)
                        {
                            if (LItem.EValue == ESelectedCmd.SpknCmd)
                            {
                                LItem.EValue = CmdBeingEdited.SpknCmd;
                            }
                        }
                    }
            }

            if (ESelectedCmd.HasSimCmds == true)
            {
                //Perform a foreach loop in ECommands if one has the Partof is the same as the is the same as EselectedCmd SpknCmd
                foreach (ECommand LItem in ECommands)
                {
                    // Substring below needs the sim command's name to be at least one character
                    // longer than Partof, or it throws ArgumentOutOfRangeException. The leading
                    // part of the name is skipped by length and not compared with Partof.
                    if (LItem.Partof == ESelectedCmd.SpknCmd)
                    {
                        //Replace the first part of the LItem.SpknCmd (the old name) with the edited version
                        string oldcmdname = LItem.SpknCmd;
                        // The key is the text after the old name and the '-' that follows it: with
                        // parts "fire-burst" and a new name "shoot", the result is "shoot-burst",
                        // named as sim commands are made.
                        string combinedcmdname = string.Join("-", CmdBeingEdited.SpknCmd, oldcmdname.Substring(LItem.Partof.Length + 1));
                        LItem.SpknCmd = combinedcmdname;
                        // Partof is updated as well, so the sim command stays linked to the
                        // renamed parent.
                        LItem.Partof = CmdBeingEdited.SpknCmd;
                    }
                }
            }

            // Other commands whose RevCmd names the old spoken name are pointed at the new one.
            // This runs only when the selected command has HasRevCmd set.
            if (ESelectedCmd.HasRevCmd == true)
            {
                foreach (ECommand LCmds in ECommands.ToList())
                {
                    if (LCmds.RevCmd == ESelectedCmd.SpknCmd)
                    {
                        LCmds.RevCmd = CmdBeingEdited.SpknCmd;
                    }
                }
            }

            #region CBB

            // Controller fields are rebuilt from the toggles with the same precedence as DoAdd and
            // then replace the stored values. Turning every controller toggle off therefore clears
            // them and sets HasCBB to false.
            bool hascbb = false;
            string xboxbtn = string.Empty;
            string joy1btn = string.Empty;
            string joy2btn = string.Empty;
            string btntype = string.Empty;

            if (XBoxToggle == true)
            {
                hascbb = true;
                xboxbtn = CBBXboxButton;
            }

            if (Joy1Toggle == true)
            {
                hascbb = true;
                joy1btn = CBBJoyButton;
            }

            if (Joy2Toggle == true)
            {
                hascbb = true;
                joy2btn = CBBJoyButton;
            }

            if (PressTypeToggle == true)
            {
                btntype = ButtonPress;
            }

            if (HoldTypeToggle == true)
            {
                btntype = ButtonHold;
            }

            if (ReleaseTypeToggle == true)
            {
                btntype = ButtonRelease;
            }

            ESelectedCmd.HasCBB = hascbb;
            ESelectedCmd.XBoxButton = xboxbtn;
            ESelectedCmd.Joy1Button = joy1btn;
            ESelectedCmd.Joy2Button = joy2btn;
            ESelectedCmd.BtnType = btntype;

            #endregion
            // NewCat is read without a check here; PerformEditValidations has already rejected a
            // null NewCat before DoEdit runs.
            ESelectedCmd.SpknCmd = CmdBeingEdited.SpknCmd;
            ESelectedCmd.Cat = NewCat.CatName;
            ShowEditCmdView = false;
            EditModeActive = false;
            AddModeActive = true;
            IsUnlocked = true;
            ShowNotesView = true;
            ShowErrorMessage = false;
            HelpContent = string.Format(AddCommandModeHelper);

        }
        #endregion

        #region Duplicate Mode

        /// <summary>
        /// Check chain for duplicating CmdBeingDuplicated, in the same order as the edit chain and
        /// reusing its whitespace messages. Its controller checks call the add-mode duplicate
        /// tests, not the on-edit ones, and DuptheCmd runs only when every check passes.
        /// </summary>
        private void PerformDuplicateValidations()
        {
            if (string.IsNullOrWhiteSpace(CmdBeingDuplicated.SpknCmd))
            {
                ErrorMessage = SpknCmdError;
                ShowErrorMessage = true;
            }
            else if (CmdBeingDuplicated.SpknCmd != CmdBeingDuplicated.SpknCmd.TrimStart())
            {
                ErrorMessage = SpknCmdWhitespaceFrontedit;
                ShowErrorMessage = true;
            }
            else if (CmdBeingDuplicated.SpknCmd != CmdBeingDuplicated.SpknCmd.TrimEnd())
            {
                ErrorMessage = SpknCmdWhitespacebackedit;
                ShowErrorMessage = true;
            }
            else if (NewCat == null)
            {
                ErrorMessage = CatNameError;
                ShowErrorMessage = true;
            }
            else if (TogglesEnabled == false)
            {
                ErrorMessage = TogglesNotSet;
                ShowErrorMessage = true;
            }
            else if (CheckDuplicateDupCmdName())
            {
                ErrorMessage = SpknCmdExistsError;
                ShowErrorMessage = true;
            }
            else if (XBoxToggle == true)
            {
                if (string.IsNullOrWhiteSpace(CBBXboxButton))
                {
                    ErrorMessage = XboxbuttonsMiss; //xboxbuttons missing
                    ShowErrorMessage = true;
                }
                else if (PressTypeToggle == false && HoldTypeToggle == false && ReleaseTypeToggle == false)
                {
                    ErrorMessage = ButtonPressionsNotSet; //Button pressions not selected
                    ShowErrorMessage = true;
                }
                else
                {
                    if (CheckDuplicateXBoxBtn())
                    {
                        ErrorMessage = ControllerButtonDuplicationError; //ControllerButtonDuplicationError
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        DuptheCmd();
                    }
                }
            }
            else if (Joy1Toggle == true)
            {
                if (string.IsNullOrWhiteSpace(CBBJoyButton))
                {
                    ErrorMessage = Joy1buttonsMiss; //Joy1 buttons missing
                    ShowErrorMessage = true;
                }
                else if (PressTypeToggle == false && HoldTypeToggle == false && ReleaseTypeToggle == false)
                {
                    ErrorMessage = ButtonPressionsNotSet; //Button pressions not selected
                    ShowErrorMessage = true;
                }
                else
                {
                    if (CheckDuplicateJoy1Btn())
                    {
                        ErrorMessage = ControllerButtonDuplicationError; //ControllerButtonDuplicationError
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        DuptheCmd();
                    }
                }
            }
            else if (Joy2Toggle == true)
            {
                // Joy2 reads CBBJoyButton and reports Joy1buttonsMiss, as in the other two chains.
                if (string.IsNullOrWhiteSpace(CBBJoyButton))
                {
                    ErrorMessage = Joy1buttonsMiss; //Joy1 buttons missing
                    ShowErrorMessage = true;
                }
                else if (PressTypeToggle == false && HoldTypeToggle == false && ReleaseTypeToggle == false)
                {
                    ErrorMessage = ButtonPressionsNotSet; //Button pressions not selected
                    ShowErrorMessage = true;
                }
                else
                {
                    if (CheckDuplicateJoy2Btn())
                    {
                        ErrorMessage = ControllerButtonDuplicationError; //ControllerButtonDuplicationError
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        DuptheCmd();
                    }
                }
            }
            else
            {
                // With no controller toggle on, the copy is made without any button checks.
                DuptheCmd();
            }
        }
    }
    #endregion
}
