/*
 * Turns the designer's current selections into ECommand.EAction entries and appends them to
 * ESelectedCmd.ActionList. Each add method checks its inputs first; on failure it sets
 * ErrorMessage and ShowErrorMessage and adds nothing. On success it usually selects the new
 * action, hides its input view, switches to add mode and calls RefreshAfterActionEdit. The mouse
 * round-trip methods append several actions per call, pairing each positioning action with a move
 * by the negated point and left presses, and they share random lock numbers between each pair.
 * AddMouseButtonAction routes on MouseType to the mouse helpers or to AddMouseAction2;
 * AddMoveMouseToAction leaves all view state to its caller.
 */
using PluginDesigner.Helpers;
using PluginDesigner.Models;
using SimpleWPF.ViewModels;
using System;
using System.IO;
using System.Linq;


namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        #region Add Action

        /// <summary>
        /// Builds a keyboard action in one of four ways, tested in order: key combo, reset all key
        /// monitors, reset all command locks, then a single key. Only the combo and single-key
        /// paths validate input. The two reset paths add an action with an empty value and zero
        /// hold and repeat, whatever ESelectedKey holds. Each successful path appends to
        /// ESelectedCmd.ActionList, makes the new action the selection, closes the key view and
        /// combo buttons, unlocks the editor in add mode and refreshes.
        /// </summary>
        private void AddAction()
        {
            // A combo needs a main key and at least one modifier; either failure leaves the action
            // list untouched and only shows the error.
            if (KeyComboToggle == true)
            {
                // A whitespace-only selection such as "  " counts as missing here, because
                // IsNullOrWhiteSpace is used.
                if (string.IsNullOrWhiteSpace(ESelectedKey))
                {
                    ErrorMessage = "Please select a key from the dropdown, then try again";
                    ShowErrorMessage = true;
                }
                else if ((LShiftToggle == false) && (RShiftToggle == false)
                        && (LCtrlToggle == false) && (RCtrlToggle == false)
                        && (LAltToggle == false) && (RAltToggle == false))
                {
                    // All six modifier toggles off would make the combo a plain key press, which
                    // this path rejects.
                    ErrorMessage = "Please select at least 1 modifier key, then try again";
                    ShowErrorMessage = true;
                }
                else
                {
                    // A combo is stored as six pipe-separated fields in a fixed order: shift, alt,
                    // ctrl, main key, hold before, hold after. Unused modifier slots stay empty,
                    // so "LShiftKey,,LControlKey,A,50,100" keeps six fields.
                    string[] fullComboArray = new string[6];
                    // Left and right of the same modifier share one slot. When both are on, the
                    // right key's name is written last and wins, so LShift plus RShift stores
                    // "RShiftKey".
                    if ((LShiftToggle == true) || (RShiftToggle == true))
                    {
                        if (LShiftToggle == true)
                        {
                            fullComboArray[0] = "LShiftKey";
                        }
                        if (RShiftToggle == true)
                        {
                            fullComboArray[0] = "RShiftKey";
                        }
                    }
                    else
                    {
                        fullComboArray[0] = string.Empty;
                    }
                    // Alt is stored under the Menu names in slot 1; again the right key wins when
                    // both are on.
                    if ((LAltToggle == true) || (RAltToggle == true))
                    {
                        if (LAltToggle == true)
                        {
                            fullComboArray[1] = "LMenu";
                        }
                        if (RAltToggle == true)
                        {
                            fullComboArray[1] = "RMenu";
                        }
                    }
                    else
                    {
                        fullComboArray[1] = string.Empty;
                    }
                    // Ctrl follows the same rule in slot 2.
                    if ((LCtrlToggle == true) || (RCtrlToggle == true))
                    {
                        if (LCtrlToggle == true)
                        {
                            fullComboArray[2] = "LControlKey";
                        }
                        if (RCtrlToggle == true)
                        {
                            fullComboArray[2] = "RControlKey";
                        }
                    }
                    else
                    {
                        fullComboArray[2] = string.Empty;
                    }
                    fullComboArray[3] = ESelectedKey;
                    // Hold before and hold after go inside the value string, while HoldBetween
                    // goes separately into EHold.
                    fullComboArray[4] = HoldBefore.ToString();
                    fullComboArray[5] = HoldAfter.ToString();
                    // For LCtrl plus A with holds 50 and 100, the join gives
                    // ",,LControlKey,A,50,100"; the type stored is whatever KeyType currently
                    // holds.
                    ECommand.EAction NewAction = new ECommand.EAction
                    {
                        EType = KeyType,
                        EValue = string.Join(",", fullComboArray),
                        EHold = HoldBetween,
                        ERepeat = Repeat,
                        KeyLock = KeyLockStatus.ToString()
                    };
                    
                    // Appending puts the action after every existing one in the command's list.
                    ESelectedCmd.ActionList.Add(NewAction);

                    // The new action replaces the previous ESelectedAction.
                    ESelectedAction = NewAction;

                    // These flags close the key input and switch from edit mode to add mode with
                    // the notes view showing. The same block follows most successful adds in this
                    // file.
                    ShowKeyView = false;
                    ShowKeyComboBtns = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    ShowErrorMessage = false;
                    HelpContent = string.Format("In this button setup there is no hold time between key presses,\nyou can adjust the time between each key with \"Hold Between\"");
                    // The refresh comes after the list change and the flag updates, so whatever it
                    // reads already reflects them.
                    RefreshAfterActionEdit();
                }
            }
            else if (ResetAllKeyMonitors == true)
            {
                // A reset action carries no key: its value is empty and hold and repeat are zero.
                // Only its type and KeyLock come from the current settings.
                ECommand.EAction NewAction2 = new ECommand.EAction
                {
                    EType = KeyType,
                    EValue = string.Empty,
                    EHold = 0,
                    ERepeat = 0,
                    KeyLock = KeyLockStatus.ToString()
                };

                ESelectedCmd.ActionList.Add(NewAction2);

                ESelectedAction = NewAction2;

                ShowKeyView = false;
                ShowKeyComboBtns = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                ShowErrorMessage = false;
                RefreshAfterActionEdit();
            }
            else if (ResetAllCmdLocks == true)
            {
                // Built the same way as the reset-key-monitors action; the type comes from KeyType
                // in both branches, so only the toggle that chose the branch differs.
                ECommand.EAction NewAction2 = new ECommand.EAction
                {
                    EType = KeyType,
                    EValue = string.Empty,
                    EHold = 0,
                    ERepeat = 0,
                    KeyLock = KeyLockStatus.ToString()
                };

                ESelectedCmd.ActionList.Add(NewAction2);

                ESelectedAction = NewAction2;

                ShowKeyView = false;
                ShowKeyComboBtns = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                ShowErrorMessage = false;
                RefreshAfterActionEdit();
            }
            else if (string.IsNullOrWhiteSpace(ESelectedKey))
            {
                // Reached only when no combo or reset toggle is on and no key is selected.
                ErrorMessage = "Please select a key from the dropdown, then try again";
                ShowErrorMessage = true;
            }
            else
            {
                // A single key stores ESelectedKey unchanged as the value, with HoldBetween and
                // Repeat taken from the current settings.
                ECommand.EAction NewAction = new ECommand.EAction
                {
                    EType = KeyType,
                    EValue = ESelectedKey,
                    EHold = HoldBetween,
                    ERepeat = Repeat,
                    KeyLock = KeyLockStatus.ToString()
                };
                               
                ESelectedCmd.ActionList.Add(NewAction);

                ESelectedAction = NewAction;

                ShowKeyView = false;
                ShowKeyComboBtns = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                ShowErrorMessage = false;

                // The help text is picked by three separate ifs in order Release, Press And Hold,
                // Press And Release. If several are on, the last true one wins; if none is on,
                // HelpContent keeps its earlier text.
                if (ReleaseToggle == true)
                {
                    HelpContent = string.Format("\"Release\" selected.");
                }
                if (PressAndHoldToggle == true)
                {
                    HelpContent = string.Format("\"Press And Hold\" selected. This will press the key down and hold it until you add a \"release\" action");
                }
                if (PressAndReleaseToggle == true)
                {
                    HelpContent = string.Format("\"Press And Release\" selected.");
                }
                RefreshAfterActionEdit();
            }
        }

        #endregion

        #region Add Mouse Action

        /// <summary>
        /// Builds an eight-action round trip from DaStartPoint and DaEndPoint. For each point it
        /// adds a positioning action, a left press, a move by the negated point, and another left
        /// press. No input is checked first, so both points must be "x,y" integer strings.
        /// </summary>
        private void AddMouseAction()
        {
            HelpContent = string.Format("In this button setup there is no hold time between clicks,\nyou can adjust the time between each key with \"Hold Between\"");
            Random rnd = new Random();
            // Random.Next excludes its upper bound, so both locks fall in 1..9999. lock1 tags the
            // start action and its return move, and lock2 tags the end action and its return move,
            // so the two actions of each pair share a number.
            int lock1 = rnd.Next(1, 10000);
            int lock2 = rnd.Next(1, 10000);

            // The command keeps all four scale values, comma-joined, in ModeToChangeTo, for example
            // "1.5,1.5,2,2".
            ESelectedCmd.ModeToChangeTo = FormattableString.Invariant($"{XScale},{YScale},{XScaleEnd},{YScaleEnd}");

            // The start action keeps the raw point string as its value and the start scales in
            // Flag1 and Flag2.
            ECommand.EAction NewAction = new ECommand.EAction
            {
                EType = "MOUSEDASTART",
                EValue = DaStartPoint,
                EHold = HoldBetween,
                ERepeat = Repeat,
                KeyLock = lock1.ToString(),
                Flag1 = XScale.ToString(),
                Flag2 = YScale.ToString()
            };

            ESelectedCmd.ActionList.Add(NewAction);

            // Each press clicks the left button with zero hold and repeat and is given no KeyLock.
            ECommand.EAction NewAction2 = new ECommand.EAction
            {
                EType = "MOUSEPRESS",
                EValue = "LEFT",
                EHold = 0,
                ERepeat = 0,
            };

            ESelectedCmd.ActionList.Add(NewAction2);

            // Parsing happens after two actions are already in the list. A malformed DaStartPoint
            // such as "120" throws IndexOutOfRangeException and "a,b" throws FormatException;
            // either way those two actions stay appended and the rest are skipped.
            int count = Convert.ToInt32(DaStartPoint.Split(',')[0]);
            int count2 = Convert.ToInt32(DaStartPoint.Split(',')[1]);
            // The move stores the negated start point, so "120,40" becomes "-120,-40", undoing the
            // offset. Negating int.MinValue overflows silently in unchecked code.
            int result1 = count * -1;
            int result2 = count2 * -1;
            string finalOutput = string.Join(",", result1, result2);

            // The return move reuses lock1 and the start scales, matching it to the MOUSEDASTART
            // action.
            ECommand.EAction NewAction3 = new ECommand.EAction
            {
                EType = "MOUSEMOVE",
                EValue = finalOutput,
                EHold = HoldBetween,
                ERepeat = Repeat,
                KeyLock = lock1.ToString(),
                Flag1 = XScale.ToString(),
                Flag2 = YScale.ToString()
            };

            ESelectedCmd.ActionList.Add(NewAction3);

            ECommand.EAction NewAction4 = new ECommand.EAction
            {
                EType = "MOUSEPRESS",
                EValue = "LEFT",
                EHold = 0,
                ERepeat = 0,
            };

            ESelectedCmd.ActionList.Add(NewAction4);

            // The end half repeats the pattern with DaEndPoint, lock2 and the end scales.
            ECommand.EAction NewAction5 = new ECommand.EAction
            {
                EType = "MOUSEDAEND",
                EValue = DaEndPoint,
                EHold = HoldBetween,
                ERepeat = Repeat,
                KeyLock = lock2.ToString(),
                Flag1 = XScaleEnd.ToString(),
                Flag2 = YScaleEnd.ToString()
            };

            ESelectedCmd.ActionList.Add(NewAction5);

            ECommand.EAction NewAction6 = new ECommand.EAction
            {
                EType = "MOUSEPRESS",
                EValue = "LEFT",
                EHold = 0,
                ERepeat = 0,
            };

            ESelectedCmd.ActionList.Add(NewAction6);

            // The end point is negated the same way, so "800,600" becomes "-800,-600".
            int count3 = Convert.ToInt32(DaEndPoint.Split(',')[0]);
            int count4 = Convert.ToInt32(DaEndPoint.Split(',')[1]);
            int result3 = count3 * -1;
            int result4 = count4 * -1;
            string finalOutput2 = string.Join(",", result3, result4);

            ECommand.EAction NewAction7 = new ECommand.EAction
            {
                EType = "MOUSEMOVE",
                EValue = finalOutput2,
                EHold = HoldBetween,
                ERepeat = Repeat,
                KeyLock = lock2.ToString(),
                Flag1 = XScaleEnd.ToString(),
                Flag2 = YScaleEnd.ToString()
            };

            ESelectedCmd.ActionList.Add(NewAction7);

            ECommand.EAction NewAction8 = new ECommand.EAction
            {
                EType = "MOUSEPRESS",
                EValue = "LEFT",
                EHold = 0,
                ERepeat = 0,
            };

            ESelectedCmd.ActionList.Add(NewAction8);

            // The last press, not the first positioning action, becomes the selection.
            ESelectedAction = NewAction8;

            // Recording is stopped before the mouse view closes and the three button toggles are
            // cleared.
            StopMouseRecording();
            ShowMouseView = false;
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowNotesView = true;
            LMouseToggle = false;
            RMouseToggle = false;
            MMouseToggle = false;
            ShowErrorMessage = false;
            RefreshAfterActionEdit();
        }

        #endregion

        #region Add Move Mouse Action

        /// <summary>
        /// A single-point round trip: a MOUSEDEFAULTSTART action at DaMousePoint, a left press, a
        /// move by the negated point, and a final left press. The start action and the return move
        /// share one random lock in 1..9999.
        /// </summary>
        private void AddMoveMouseAction()
        {
            HelpContent = string.Format("In this button setup there is no hold time between clicks,\nyou can adjust the time between each key with \"Hold Between\"");
            Random rnd = new Random();
            int lock1 = rnd.Next(1, 10000);
            // Only the two current scales are kept, for example "1.5,2", overwriting any
            // four-value string an earlier round trip stored.
            ESelectedCmd.ModeToChangeTo = FormattableString.Invariant($"{XScale},{YScale}");

            ECommand.EAction NewAction = new ECommand.EAction
            {
                EType = "MOUSEDEFAULTSTART",
                EValue = DaMousePoint,
                EHold = HoldBetween,
                ERepeat = Repeat,
                KeyLock = lock1.ToString(),
                Flag1 = XScale.ToString(),
                Flag2 = YScale.ToString()
            };

            ESelectedCmd.ActionList.Add(NewAction);


            // The point is parsed after the first action is already added, so a malformed
            // DaMousePoint throws and leaves that action in the list.
            int count = Convert.ToInt32(DaMousePoint.Split(',')[0]);
            int count2 = Convert.ToInt32(DaMousePoint.Split(',')[1]);

            ECommand.EAction NewAction2 = new ECommand.EAction
            {
                EType = "MOUSEPRESS",
                EValue = "LEFT",
                EHold = 0,
                ERepeat = 0,
            };

            ESelectedCmd.ActionList.Add(NewAction2);

            // For example, "300,200" becomes the move "-300,-200".
            int result1 = count * -1;
            int result2 = count2 * -1;
            string finalOutput = string.Join(",", result1, result2);

            // The move back carries lock1 and the same scales, tying it to the MOUSEDEFAULTSTART
            // action.
            ECommand.EAction NewAction3 = new ECommand.EAction
            {
                EType = "MOUSEMOVE",
                EValue = finalOutput,
                EHold = HoldBetween,
                ERepeat = Repeat,
                KeyLock = lock1.ToString(),
                Flag1 = XScale.ToString(),
                Flag2 = YScale.ToString()
            };

            ESelectedCmd.ActionList.Add(NewAction3);

            ECommand.EAction NewAction4 = new ECommand.EAction
            {
                EType = "MOUSEPRESS",
                EValue = "LEFT",
                EHold = 0,
                ERepeat = 0,
            };

            ESelectedCmd.ActionList.Add(NewAction4);

            // The final press becomes the selection.
            ESelectedAction = NewAction4;

            StopMouseRecording();
            ShowMouseView = false;
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowNotesView = true;
            LMouseToggle = false;
            RMouseToggle = false;
            MMouseToggle = false;
            ShowErrorMessage = false;
            RefreshAfterActionEdit();
        }

        #endregion

        #region Add Move Mouse To Action 

        /// <summary>
        /// Adds a start action and a press but sets no lock, selection or view state and does not
        /// refresh. The caller must do those. A round trip's start action keeps its own kind, so it
        /// is edited as a round trip.
        /// </summary>
        private void AddMoveMouseToAction()
        {
            HelpContent = string.Format("In this button setup there is no hold time between clicks,\nyou can adjust the time between each key with \"Hold Between\"");
            // ModeToChangeTo is overwritten with the two current scales, as in AddMoveMouseAction.
            ESelectedCmd.ModeToChangeTo = FormattableString.Invariant($"{XScale},{YScale}");

            // Unlike AddMoveMouseAction, no negated move follows and no KeyLock is set. The point
            // stays as DaMousePoint's raw string, so nothing is parsed here.
            ECommand.EAction NewAction = new ECommand.EAction
            {
                EType = MouseType == DesignerText.MouseMoveAbsoluteRoundTrip ? MouseType : "MOUSEDISTART",
                EValue = DaMousePoint,
                EHold = HoldBetween,
                ERepeat = Repeat,
                Flag1 = XScale.ToString(),
                Flag2 = YScale.ToString()
            };

            ESelectedCmd.ActionList.Add(NewAction);

            // The left press follows the positioning action directly.
            ECommand.EAction NewAction2 = new ECommand.EAction
            {
                EType = "MOUSEPRESS",
                EValue = "LEFT",
                EHold = 0,
                ERepeat = 0
            };

            ESelectedCmd.ActionList.Add(NewAction2);
        }

        #endregion

        #region MouseAction

        /// <summary>
        /// Appends a MOUSEDOWN action at DaMousePoint with the current scales, then a left press.
        /// Apart from HelpContent, it changes no selection or view state and does not refresh.
        /// </summary>
        private void AddMouseDownAction()
        {
            HelpContent = string.Format("In this button setup there is no hold time between clicks,\nyou can adjust the time between each key with \"Hold Between\"");
            ECommand.EAction NewAction = new ECommand.EAction
            {
                EType = "MOUSEDOWN",
                EValue = DaMousePoint,
                EHold = HoldBetween,
                ERepeat = Repeat,
                Flag1 = XScale.ToString(),
                Flag2 = YScale.ToString()
            };

            ESelectedCmd.ActionList.Add(NewAction);

            ECommand.EAction NewAction2 = new ECommand.EAction
            {
                EType = "MOUSEPRESS",
                EValue = "LEFT",
                EHold = 0,
                ERepeat = 0,
            };

            ESelectedCmd.ActionList.Add(NewAction2);
        }

        #endregion

        #region Add Mouse Button Action

        /// <summary>
        /// Routes on MouseType. MOUSEDISTART, MOUSEDOWN, MOUSEDEFAULTMOVE, MOUSEDEFAULTSTART and
        /// MOUSEWHEEL each have a branch, and any other value is treated as a button click whose
        /// button comes from the L/R/M toggles. The two branches that capture the live cursor
        /// refuse to run while ShowMouseStopBtn is on.
        /// </summary>
        private void AddMouseButtonAction()
        {
            // The view flags are set here because AddMoveMouseToAction only appends actions and
            // leaves selection, view and refresh to its caller.
            if (MouseType == "MOUSEDISTART")
            {
                HelpContent = string.Format("In this button setup there is no hold time between clicks,\nyou can adjust the time between each key with \"Hold Between\"");
                ShowMouseView = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                AddMoveMouseToAction();
                ShowErrorMessage = false;
                RefreshAfterActionEdit();
            }
            else if (MouseType == "MOUSEDOWN")
            {
                // A visible stop button means move recording is running, so capturing a point now
                // is refused with an error.
                if (ShowMouseStopBtn == true)
                {
                    ErrorMessage = "You are recording move mouse actions,\nplease press stop before adding an action";
                    ShowErrorMessage = true;
                }
                else
                {
                    HelpContent = string.Format("In this button setup there is no hold time between clicks,\nyou can adjust the time between each key with \"Hold Between\"");

                    // The point comes from EMousePosX and EMousePosY, not from DaMousePoint as in
                    // the helper methods.
                    string xPos = Convert.ToString(EMousePosX);
                    string yPos = Convert.ToString(EMousePosY);
                    // The current mouse position is stored as "x,y", for example "640,360".
                    var finalPoint = string.Join(",", new string[] { xPos, yPos });

                    // This MOUSEDOWN action is added alone, with no press after it and no scale
                    // flags, unlike AddMouseDownAction.
                    ECommand.EAction NewAction = new ECommand.EAction
                    {
                        EType = MouseType,
                        EValue = finalPoint,
                        EHold = HoldBetween,
                        ERepeat = Repeat,
                    };

                    ESelectedCmd.ActionList.Add(NewAction);

                    ESelectedAction = NewAction;

                    ShowMouseView = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    LMouseToggle = false;
                    RMouseToggle = false;
                    MMouseToggle = false;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
            }
            else if (MouseType == "MOUSEDEFAULTMOVE")
            {
                if (ShowMouseStopBtn == true)
                {
                    ErrorMessage = "You are recording move mouse actions,\nplease press stop before adding an action";
                    ShowErrorMessage = true;
                }
                else
                {
                    HelpContent = string.Format("In this button setup there is no hold time between clicks,\nyou can adjust the time between each key with \"Hold Between\"");

                    string xPos = Convert.ToString(EMousePosX);
                    string yPos = Convert.ToString(EMousePosY);
                    var finalPoint = string.Join(",", new string[] { xPos, yPos });

                    // This branch stores the scales in Flag1 and Flag2, which the MOUSEDOWN branch
                    // leaves out.
                    ECommand.EAction NewAction = new ECommand.EAction
                    {
                        EType = MouseType,
                        EValue = finalPoint,
                        EHold = HoldBetween,
                        ERepeat = Repeat,
                        Flag1 = XScale.ToString(),
                        Flag2 = YScale.ToString()
                    };

                    ESelectedCmd.ActionList.Add(NewAction);

                    ESelectedAction = NewAction;

                    ShowMouseView = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    LMouseToggle = false;
                    RMouseToggle = false;
                    MMouseToggle = false;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
            }
            else if (MouseType == "MOUSEDEFAULTSTART")
            {
                // A position of exactly 0,0 is treated as unset, so a real 0,0 position is also
                // rejected. The actions themselves take their point from DaMousePoint, not from
                // these fields.
                if ((EMousePosX == 0) && (EMousePosY == 0))
                {
                    ErrorMessage = "Please set a mouse move position before adding an action";
                    ShowErrorMessage = true;
                }
                else
                {
                    AddMoveMouseAction();
                }
            }
            else if (MouseType == "MOUSEWHEEL")
            {
                // These three checks are separate ifs, not else-ifs. The error shows when neither
                // direction is on, and each direction that is on adds its own wheel action through
                // AddMouseAction2.
                if ((ScrollUpToggle == false) && (ScrollDownToggle == false))
                {
                    ErrorMessage = "Please select whether to scroll up or down, then try again";
                    ShowErrorMessage = true;
                }
                if (ScrollUpToggle == true)
                {
                    HelpContent = string.Format("You will now scroll up according to the values set in the repeat & hold between sections");
                    // ESelectedKey is overwritten with the wheel amount, 2000 for up and -2000 for
                    // down, because AddMouseAction2 stores ESelectedKey as the value.
                    ESelectedKey = "2000";
                    ShowErrorMessage = false;
                    AddMouseAction2();

                }
                if (ScrollDownToggle == true)
                {
                    HelpContent = string.Format("You will now scroll down according to the values set in the repeat & hold between sections");
                    ESelectedKey = "-2000";
                    ShowErrorMessage = false;
                    AddMouseAction2();
                }

            }
            else
            {
                // Any MouseType not named above lands here and needs a button toggle.
                if ((LMouseToggle == false) && (MMouseToggle == false) && (RMouseToggle == false))
                {
                    ErrorMessage = "Please select a mouse button, then try again";
                    ShowErrorMessage = true;
                }
                else
                {
                    // The else-if order picks one button even if several toggles are on: left,
                    // then right, then middle.
                    if (LMouseToggle == true)
                    {
                        // The button name reaches AddMouseAction2 through ESelectedKey, which that
                        // method reads as the value.
                        ESelectedKey = "LEFT";
                        ShowErrorMessage = false;
                        AddMouseAction2();
                    }
                    else if (RMouseToggle == true)
                    {
                        ESelectedKey = "RIGHT";
                        ShowErrorMessage = false;
                        AddMouseAction2();
                    }
                    else if (MMouseToggle == true)
                    {
                        ESelectedKey = "MIDDLE";
                        ShowErrorMessage = false;
                        AddMouseAction2();
                    }

                }

            }

        }

        #endregion

        #region Add Mouse Action 2

        /// <summary>
        /// Shared last step for wheel and button actions. It stores MouseType as the type and the
        /// ESelectedKey the caller just set as the value, with the current hold, repeat and lock
        /// status. It then selects the action, closes the mouse view, clears the button toggles and
        /// refreshes.
        /// </summary>
        private void AddMouseAction2()
        {
            ECommand.EAction NewAction = new ECommand.EAction
            {
                EType = MouseType,
                EValue = ESelectedKey,
                EHold = HoldBetween,
                ERepeat = Repeat,
                KeyLock = KeyLockStatus.ToString()
            };
            
            ESelectedCmd.ActionList.Add(NewAction);

            ESelectedAction = NewAction;

            ShowMouseView = false;
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowNotesView = true;
            LMouseToggle = false;
            RMouseToggle = false;
            MMouseToggle = false;

            // As in AddAction, later toggles override earlier ones, so Release wins if several are
            // on. With none on, the help text set by the caller stays.
            if (MPressAndReleaseToggle == true)
            {
                HelpContent = string.Format("\"Press And Release\" selected.");
            }
            if (MPressAndHoldToggle == true)
            {
                HelpContent = string.Format("\"Press And Hold\" selected. This will press the mouse button down and hold it until you add a \"release\" action");
            }
            if (MReleaseToggle == true)
            {
                HelpContent = "\"Release\" selected.";
            }
            RefreshAfterActionEdit();
        }

        #endregion

        #region Add Website Action

        /// <summary>
        /// Adds an OPENWEBSITE action with ESelectedKey as given. The check uses IsNullOrEmpty, so
        /// a whitespace-only value is accepted.
        /// </summary>
        private void AddWebsiteAction()
        {
            if (string.IsNullOrEmpty(ESelectedKey))
            {
                ErrorMessage = "No website has been selected,\nplease select a website and try again";
                ShowErrorMessage = true;
            }
            else
            {
                // Hold and repeat are fixed at zero whatever the current settings are.
                ECommand.EAction NewAction = new ECommand.EAction
                {
                    EType = "OPENWEBSITE",
                    EValue = ESelectedKey,
                    EHold = 0,
                    ERepeat = 0
                };

                ESelectedCmd.ActionList.Add(NewAction);

                ESelectedAction = NewAction;

                ShowLoadWebsiteView = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                RefreshAfterActionEdit();
            }
        }

        #endregion

        #region Add Mp3 Action

        /// <summary>
        /// Adds one MP3FILE action whose Flag1 records the choice: "RandomMp3List" when the random
        /// option is checked, "KeyLoad" otherwise. Repeat comes from the settings, while hold is
        /// fixed at zero.
        /// </summary>
        private void AddMp3Action()
        {
            if (string.IsNullOrEmpty(ESelectedKey))
            {
                ErrorMessage = "No sound has been selected,\nplease select a sound and try again";
                ShowErrorMessage = true;
            }
            else
            {
                // The two branches differ only in Flag1.
                if (IsRandomMp3Checked == true)
                {
                    ECommand.EAction NewAction = new ECommand.EAction
                    {
                        EType = "MP3FILE",
                        EValue = ESelectedKey,
                        EHold = 0,
                        ERepeat = Repeat,
                        Flag1 = "RandomMp3List"
                    };

                    ESelectedCmd.ActionList.Add(NewAction);

                    ESelectedAction = NewAction;
                }
                else
                {
                    ECommand.EAction NewAction = new ECommand.EAction
                    {
                        EType = "MP3FILE",
                        EValue = ESelectedKey,
                        EHold = 0,
                        ERepeat = Repeat,
                        Flag1 = "KeyLoad"
                    };

                    ESelectedCmd.ActionList.Add(NewAction);

                    ESelectedAction = NewAction;
                }



                ShowMp3View = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                RefreshAfterActionEdit();
                // Here HelpContent is set after the refresh, where AddAppAction and
                // AddSendTextAction set it before.
                HelpContent = "Mp3 sounds will play right away and not wait for any other actions";

            }
        }

        #endregion

        #region Add App Action

        /// <summary>
        /// Adds a LOADAPP action with ESelectedKey as the value and zero hold and repeat; an empty
        /// selection only shows an error.
        /// </summary>
        private void AddAppAction()
        {
            if (string.IsNullOrEmpty(ESelectedKey))
            {
                ErrorMessage = "No app has been selected,\nplease select an app and try again";
                ShowErrorMessage = true;
            }
            else
            {
                ECommand.EAction NewAction = new ECommand.EAction
                {
                    EType = "LOADAPP",
                    EValue = ESelectedKey,
                    EHold = 0,
                    ERepeat = 0
                };

                ESelectedCmd.ActionList.Add(NewAction);

                ESelectedAction = NewAction;

                ShowLoadAppView = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                ShowErrorMessage = false;
                HelpContent = string.Format("App will launch after last action is finished");
                RefreshAfterActionEdit();
            }
        }

        #endregion

        #region Send Text Action

        /// <summary>
        /// Adds a SENDTEXT action carrying the entered text unchanged, including surrounding or
        /// whitespace-only text, because only null or empty is rejected. Repeat comes from the
        /// settings and hold is zero.
        /// </summary>
        private void AddSendTextAction()
        {
            if (string.IsNullOrEmpty(ESelectedKey))
            {
                ErrorMessage = "You have not entered any text";
                ShowErrorMessage = true;
            }
            else
            {
                ECommand.EAction NewAction = new ECommand.EAction
                {
                    EType = "SENDTEXT",
                    EValue = ESelectedKey,
                    EHold = 0,
                    ERepeat = Repeat
                };

                ESelectedCmd.ActionList.Add(NewAction);

                ESelectedAction = NewAction;

                ShowSendTextView = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                HelpContent = string.Format("The specified text will be added as a seperate action");
                RefreshAfterActionEdit();
            }
        }

        #endregion

        #region Add Change Mode Action

        /// <summary>
        /// Builds a CHANGEMODE action from four options: load the last active mode, load the last
        /// master, a master command set, or by default a plain change to ESelectedMode. In every
        /// branch, the clear-key-monitors box sets KeyLock to "RandomMp3List" when checked and
        /// "KeyLoad" when not. Each success sets HasChangeMode on the command, and only the last
        /// two branches need a selected mode.
        /// </summary>
        private void AddModeChangeAction()
        {
            // Priority follows the if chain, so when several boxes are checked the first checked
            // one wins.
            if (IsLoadLastActiveChecked == true)
            {
                if (IsClearKeyMonitorsChecked == true)
                {
                    // REDIRECTLASTMODE needs no path; the fixed marker is the whole value.
                    ECommand.EAction NewAction = new ECommand.EAction
                    {
                        EType = "CHANGEMODE",
                        EValue = "REDIRECTLASTMODE",
                        EHold = 0,
                        ERepeat = 0,
                        KeyLock = "RandomMp3List"
                    };

                    ESelectedCmd.ActionList.Add(NewAction);

                    ESelectedAction = NewAction;
                }
                else
                {
                    ECommand.EAction NewAction = new ECommand.EAction
                    {
                        EType = "CHANGEMODE",
                        EValue = "REDIRECTLASTMODE",
                        EHold = 0,
                        ERepeat = 0,
                        KeyLock = "KeyLoad"
                    };

                    ESelectedCmd.ActionList.Add(NewAction);

                    ESelectedAction = NewAction;
                }

                // HasChangeMode is set once any CHANGEMODE action is added; nothing in this method
                // clears it.
                ESelectedCmd.HasChangeMode = true;

                ShowChangeToView = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                ShowErrorMessage = false;
                RefreshAfterActionEdit();
            }
            else if (IsLoadLastMasterChecked == true)
            {
                // The return target is the mode being edited, as an absolute path:
                // PluginsDirectory combined with plugin name, mode type and mode name, for example
                // <plugins>\GameA\TypeB\ModeC.xml on Windows.
                string modeFilePath = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ModeBeingEdited.ModeType, ModeBeingEdited.ModeName);
                modeFilePath += ".xml";

                if (IsClearKeyMonitorsChecked == true)
                {
                    // The master path goes into Flag1, with the fixed REDIRECTMASTER marker as the
                    // value.
                    ECommand.EAction NewAction2 = new ECommand.EAction
                    {
                        EType = "CHANGEMODE",
                        EValue = "REDIRECTMASTER",
                        EHold = 0,
                        ERepeat = 0,
                        KeyLock = "RandomMp3List",
                        Flag1 = modeFilePath
                    };

                    ESelectedCmd.ActionList.Add(NewAction2);

                    ESelectedAction = NewAction2;
                }
                else
                {
                    ECommand.EAction NewAction2 = new ECommand.EAction
                    {
                        EType = "CHANGEMODE",
                        EValue = "REDIRECTMASTER",
                        EHold = 0,
                        ERepeat = 0,
                        KeyLock = "KeyLoad",
                        Flag1 = modeFilePath
                    };

                    ESelectedCmd.ActionList.Add(NewAction2);

                    ESelectedAction = NewAction2;
                }

                ESelectedCmd.HasChangeMode = true;

                ShowChangeToView = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                ShowErrorMessage = false;
                RefreshAfterActionEdit();
            }
            else if (IsMasterCmdSetChecked == true)
            {
                // A null ESelectedMode shows an error and adds nothing.
                if (ESelectedMode != null)
                {
                    // The mode to load is a relative path built from ModeBeingEdited's plugin name
                    // plus the selected mode's type and name, for example GameA\TypeD\ModeE.xml.
                    // The mode to return to is absolute, as in the branch above.
                    string modeLoadFilePath = Path.Combine(ModeBeingEdited.GPName, ESelectedMode.ModeType, ESelectedMode.ModeName);
                    modeLoadFilePath += ".xml";

                    string modeToReturnFilePath = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ModeBeingEdited.ModeType, ModeBeingEdited.ModeName);
                    modeToReturnFilePath += ".xml";

                    if (IsClearKeyMonitorsChecked == true)
                    {
                        // The value holds the load path and Flag1 the return path, so this action
                        // carries both ends of the change.
                        ECommand.EAction NewAction = new ECommand.EAction
                        {
                            EType = "CHANGEMODE",
                            EValue = modeLoadFilePath,
                            EHold = 0,
                            ERepeat = 0,
                            KeyLock = "RandomMp3List",
                            Flag1 = modeToReturnFilePath
                        };

                        ESelectedCmd.ActionList.Add(NewAction);

                        ESelectedAction = NewAction;
                    }
                    else
                    {
                        ECommand.EAction NewAction = new ECommand.EAction
                        {
                            EType = "CHANGEMODE",
                            EValue = modeLoadFilePath,
                            EHold = 0,
                            ERepeat = 0,
                            KeyLock = "KeyLoad",
                            Flag1 = modeToReturnFilePath
                        };

                        ESelectedCmd.ActionList.Add(NewAction);

                        ESelectedAction = NewAction;
                    }

                    ESelectedCmd.HasChangeMode = true;

                    ShowChangeToView = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
                else
                {
                    ErrorMessage = "Please select a mode to change to";
                    ShowErrorMessage = true;
                }
            }
            else
            {
                if (ESelectedMode != null)
                {

                    // The default branch is a one-way change: it uses the same relative path as
                    // the master-set branch but puts no return path in Flag1.
                    string modeFilePath = Path.Combine(ModeBeingEdited.GPName, ESelectedMode.ModeType, ESelectedMode.ModeName);
                    modeFilePath += ".xml";

                    if (IsClearKeyMonitorsChecked == true)
                    {
                        ECommand.EAction NewAction = new ECommand.EAction
                        {
                            EType = "CHANGEMODE",
                            EValue = modeFilePath,
                            EHold = 0,
                            ERepeat = 0,
                            KeyLock = "RandomMp3List"
                        };

                        ESelectedCmd.ActionList.Add(NewAction);

                        ESelectedAction = NewAction;
                    }
                    else
                    {
                        ECommand.EAction NewAction = new ECommand.EAction
                        {
                            EType = "CHANGEMODE",
                            EValue = modeFilePath,
                            EHold = 0,
                            ERepeat = 0,
                            KeyLock = "KeyLoad"
                        };

                        ESelectedCmd.ActionList.Add(NewAction);

                        ESelectedAction = NewAction;
                    }


                    ESelectedCmd.HasChangeMode = true;

                    ShowChangeToView = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
                else
                {
                    ErrorMessage = "Please select a mode to change to";
                    ShowErrorMessage = true;
                }
            }
        }

        #endregion

        #region Add Load Plugin Action

        /// <summary>
        /// Adds a LOADPLUGIN action whose value is the selected plugin's relative mode path: plugin
        /// name, mode type and mode name plus .xml, for example GameA\TypeB\ModeC.xml. Unlike the
        /// master paths in AddModeChangeAction, no PluginsDirectory prefix is added. A null
        /// selection only shows an error.
        /// </summary>
        private void AddLoadPluginAction()
        {
            if (ESelectedGamePlugin != null)
            {
                string modeLoadFilePath = Path.Combine(ESelectedGamePlugin.GPName, ESelectedGamePlugin.ModeType, ESelectedGamePlugin.ModeName);
                modeLoadFilePath += ".xml";

                ECommand.EAction NewAction = new ECommand.EAction
                {
                    EType = "LOADPLUGIN",
                    EValue = modeLoadFilePath,
                    EHold = 0,
                    ERepeat = 0
                };

                ESelectedCmd.ActionList.Add(NewAction);

                ESelectedAction = NewAction;

                ShowLoadPluginView = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                RefreshAfterActionEdit();
            }
            else
            {
                ErrorMessage = "Please select a mode to load";
                ShowErrorMessage = true;
            }
        }

        #endregion

        #region Add Hold Action

        /// <summary>
        /// Adds a hold action typed DesignerText.HoldDelay from ESelectedKey. Leading and then
        /// trailing whitespace are reported as errors, while inner whitespace is stripped.
        /// </summary>
        private void AddHoldAction()
        {
            if (string.IsNullOrEmpty(ESelectedKey))
            {
                ErrorMessage = "No key has been selected,\nplease select a key and try again";
                ShowErrorMessage = true;
            }
            else
            {
                // A whitespace-only value such as "  " is not empty, so it reaches this check and
                // is reported as a leading space.
                if (ESelectedKey != ESelectedKey.TrimStart())
                {
                    ErrorMessage = "The key you have selected has an empty space in front of it, please remove the space and try again";
                    ShowErrorMessage = true;
                }
                else if (ESelectedKey != ESelectedKey.TrimEnd())
                {
                    ErrorMessage = "The key you have selected has an empty space at the end, please remove the space and try again";
                    ShowErrorMessage = true;
                }
                else
                {
                    // Inner whitespace is removed silently, so "L SHIFT" is stored as "LSHIFT".
                    // The result is stored under the hold type that the action editor opens.
                    string result = String.Concat(ESelectedKey.Where(c => !Char.IsWhiteSpace(c)));
                    // Hold and repeat are fixed at zero, so the stripped text is the only data
                    // this action carries.
                    ECommand.EAction NewAction = new ECommand.EAction
                    {
                        EType = DesignerText.HoldDelay,
                        EValue = result,
                        EHold = 0,
                        ERepeat = 0
                    };

                    ESelectedCmd.ActionList.Add(NewAction);

                    ESelectedAction = NewAction;

                    ShowHoldView = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    RefreshAfterActionEdit();
                }
            }
        }

        #endregion
    }
}
