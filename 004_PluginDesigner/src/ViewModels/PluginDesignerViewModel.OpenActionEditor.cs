/*
 * Loads the action picked in the designer into the editor's bound properties so that it can be
 * edited. While IsWGILocked is set, OnEditAction only swaps in help text. Otherwise it switches
 * the view into edit mode and branches on the action's EType. Each branch shows the matching
 * editor panel and unpacks EValue, ERepeat, EHold, KeyLock and the two flags into the fields that
 * panel reads. Several kinds pack more than one value into EValue as comma-separated text read by
 * position, and the mouse-move kinds also look up a ReturnToCoordinates action in the same command
 * to pair with. An unrecognised type falls back to add mode, and every unlocked path ends with
 * RefreshAfterActionEdit and hides the new-action header.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using PluginDesigner.Models;
using SimpleWPF.ViewModels;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// ESelectedAction must be non-null whenever the editor is unlocked, because its EType is
        /// read before any branch runs; the locked path never touches it.
        /// </summary>
        private void OnEditAction()
        {
            // While locked, no editor state changes and the refresh at the end is skipped; only
            // the help text is replaced.
            if (IsWGILocked)
            {
                HelpContent = DesignerText.LockedHelp;
            }
            else
            {
                // These five resets run before the switch. Every recognised type, including those
                // whose case sets nothing, therefore opens in edit mode with add mode off, the
                // notes view hidden and no error shown. Only the default branch turns them back.
                ShowNotesView = false;
                EditModeActive = true;
                AddModeActive = false;
                IsUnlocked = false;
                ShowErrorMessage = false;

                // Case labels must be compile-time constants, so each DesignerText member used
                // here is a constant string and matching is exact and case-sensitive. An EType
                // that differs in letter case or spacing falls through to default.
                switch (ESelectedAction.EType)
                {
                    #region ResetKeyMonitors
                    // Reset actions carry no key or timing, so the editor gets an empty key and
                    // zero repeat and hold. Exactly one of the two reset flags is set true.
                    case DesignerText.ResetKeyMonitors:
                        {
                            ShowKeyView = true;
                            ESelectedKey = string.Empty;
                            Repeat = 0;
                            HoldBetween = 0;
                            ResetAllKeyMonitors = true;
                            ResetAllCmdLocks = false;
                            KeyLockStatus = false;
                            ShowKCEdit = true;
                            break;
                        }
                    #endregion
                    #region ResetCmdLocks
                    // Same clearing as the key-monitor reset, with the flags swapped:
                    // ResetAllCmdLocks is true and ResetAllKeyMonitors false, so both never read
                    // true after this step.
                    case DesignerText.ResetCmdLocks:
                        {
                            ShowKeyView = true;
                            ESelectedKey = string.Empty;
                            Repeat = 0;
                            HoldBetween = 0;
                            ResetAllCmdLocks = true;
                            ResetAllKeyMonitors = false;
                            KeyLockStatus = false;
                            ShowKCEdit = true;
                            break;
                        }
                    #endregion
                    #region KeyboardPressandRelease
                    // Press-and-release is the only keyboard kind that reads KeyLock back;
                    // press-and-hold and release leave KeyLockStatus as it was.
                    case DesignerText.KeyPressAndRelease:
                        {
                            ShowKeyView = true;
                            ShowKeyEditBtn = true;
                            ESelectedKey = ESelectedAction.EValue;
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            // Convert.ToBoolean accepts only True or False in any letter case,
                            // with surrounding spaces allowed, and returns false for null. An
                            // empty or other string throws FormatException, unlike the mouse
                            // branch below, which checks for empty first.
                            KeyLockStatus = Convert.ToBoolean(ESelectedAction.KeyLock);
                            // The kind's toggle is set after ClearKeyToggles, so that call cannot
                            // undo it; the other keyboard cases keep the same order.
                            ClearKeyToggles();
                            PressAndReleaseToggle = true;
                            ShowKCEdit = true;
                            IsEditKeyActive = false;
                            break;
                        }
                    #endregion
                    #region KeyboardPressandHold
                    case DesignerText.KeyPressAndHold:
                        {
                            ShowKeyView = true;
                            ShowKeyEditBtn = true;
                            ESelectedKey = ESelectedAction.EValue;
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            ClearKeyToggles();
                            PressAndHoldToggle = true;
                            ShowKCEdit = true;
                            IsEditKeyActive = false;
                            break;
                        }
                    #endregion
                    #region KeyboardRelease
                    case DesignerText.KeyRelease:
                        {
                            ShowKeyView = true;
                            ShowKeyEditBtn = true;
                            ESelectedKey = ESelectedAction.EValue;
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            ShowKCEdit = true;
                            ClearKeyToggles();
                            ReleaseToggle = true;
                            IsEditKeyActive = false;
                            break;
                        }
                    #endregion
                    #region KeyboardCombo
                    // A key combo packs six comma-separated fields into EValue: three modifier
                    // slots, the key, the hold before and the hold after. For example,
                    // m1,m2,m3,key,50,100 gives ESelectedKey key, HoldBefore 50 and HoldAfter 100.
                    case DesignerText.KeyCombo:
                        {
                            ShowKeyView = true;
                            ShowKeyEditBtn = true;
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            ClearKeyToggles();
                            KeyComboToggle = true;
                            // Fewer than six fields throws IndexOutOfRangeException at the first
                            // missing index, and fields past the sixth are ignored. Each of these
                            // lines splits the full string again.
                            string modifier1 = (ESelectedAction.EValue.Split(',')[0]);
                            string modifier2 = (ESelectedAction.EValue.Split(',')[1]);
                            string modifier3 = (ESelectedAction.EValue.Split(',')[2]);
                            string comboKey = (ESelectedAction.EValue.Split(',')[3]);
                            string holdBefore = (ESelectedAction.EValue.Split(',')[4]);
                            string holdAfter = (ESelectedAction.EValue.Split(',')[5]);
                            ESelectedKey = comboKey;
                            // Convert.ToInt32 turns null into 0 but throws FormatException on an
                            // empty or non-numeric field, so both hold fields must hold digits.
                            HoldBefore = Convert.ToInt32(holdBefore);
                            HoldAfter = Convert.ToInt32(holdAfter);
                            // Each modifier constant is checked against all three slots, so slot
                            // order does not matter and a modifier named twice sets its toggle
                            // once. Toggles are only set to true here; an empty or unmatched slot
                            // sets none.
                            string[] modifiers = new string[] { modifier1, modifier2, modifier3 };
                            if ((modifiers).Contains(DesignerText.LeftShift))
                            {
                                LShiftToggle = true;
                            }
                            if ((modifiers).Contains(DesignerText.RightShift))
                            {
                                RShiftToggle = true;
                            }
                            if ((modifiers).Contains(DesignerText.LeftAlt))
                            {
                                LAltToggle = true;
                            }
                            if ((modifiers).Contains(DesignerText.RightAlt))
                            {
                                RAltToggle = true;
                            }
                            if ((modifiers).Contains(DesignerText.LeftCtrl))
                            {
                                LCtrlToggle = true;
                            }
                            if ((modifiers).Contains(DesignerText.RightCtrl))
                            {
                                RCtrlToggle = true;
                            }
                            // Unlike the single-key kinds, the combo editor opens with ShowKCEdit
                            // off.
                            ShowKCEdit = false;
                            IsEditKeyActive = false;
                            break;
                        }
                    #endregion
                    #region MousePress&Release
                    // The mouse button kinds store the button name in EValue and set at most one
                    // of the three button toggles by exact match. A name that matches none sets no
                    // button toggle.
                    case DesignerText.MousePressAndRelease:
                        {
                            MouseLabel = DesignerText.MousePressAndReleaseLabel;
                            ShowMouseView = true;
                            // Only mouse press-and-release reads KeyLock; the other mouse kinds
                            // leave KeyLockStatus as it was. The clicks of a mouse move are saved
                            // with an empty KeyLock, which reads as unlocked.
                            KeyLockStatus = ESelectedAction.KeyLock != string.Empty && Convert.ToBoolean(ESelectedAction.KeyLock);
                            ESelectedKey = ESelectedAction.EValue;
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            MouseType = DesignerText.MousePressAndRelease;
                            if (ESelectedAction.EValue == DesignerText.LeftMouse) { LMouseToggle = true; }
                            if (ESelectedAction.EValue == DesignerText.RightMouse) { RMouseToggle = true; }
                            if (ESelectedAction.EValue == DesignerText.MiddleMouse) { MMouseToggle = true; }
                            MPressAndReleaseToggle = true;
                            // The mouse lock option shows only when the middle button toggle reads
                            // true at this point, which includes a true it held before this method
                            // ran.
                            if (MMouseToggle == true) { ShowMouseLock = true; }
                            else { ShowMouseLock = false; }
                            break;
                        }
                    #endregion
                    #region MousePress&Hold
                    // Hold and release differ from press-and-release only in their label,
                    // MouseType and kind toggle; they neither read KeyLock nor change
                    // ShowMouseLock.
                    case DesignerText.MousePressAndHold:
                        {
                            MouseLabel = DesignerText.MousePressAndHoldLabel;
                            ShowMouseView = true;
                            ESelectedKey = ESelectedAction.EValue;
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            MouseType = DesignerText.MousePressAndHold;
                            if (ESelectedAction.EValue == DesignerText.LeftMouse) { LMouseToggle = true; }
                            if (ESelectedAction.EValue == DesignerText.RightMouse) { RMouseToggle = true; }
                            if (ESelectedAction.EValue == DesignerText.MiddleMouse) { MMouseToggle = true; }
                            MPressAndHoldToggle = true;
                            break;
                        }
                    #endregion
                    #region MouseRelease
                    case DesignerText.MouseRelease:
                        {
                            MouseLabel = DesignerText.MouseReleaseLabel;
                            ShowMouseView = true;
                            ESelectedKey = ESelectedAction.EValue;
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            MouseType = DesignerText.MouseRelease;
                            if (ESelectedAction.EValue == DesignerText.LeftMouse) { LMouseToggle = true; }
                            if (ESelectedAction.EValue == DesignerText.RightMouse) { RMouseToggle = true; }
                            if (ESelectedAction.EValue == DesignerText.MiddleMouse) { MMouseToggle = true; }
                            MReleaseToggle = true;
                            break;
                        }
                    #endregion
                    #region MouseScroll
                    // The scroll direction comes from EValue; a value equal to neither constant
                    // leaves both direction toggles unchanged.
                    case DesignerText.MouseScroll:
                        {
                            MouseLabel = DesignerText.MouseScrollLabel;
                            ShowMouseView = true;
                            ESelectedKey = ESelectedAction.EValue;
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            MouseType = DesignerText.MouseScroll;
                            if (ESelectedAction.EValue == DesignerText.ScrollUp) { ScrollUpToggle = true; }
                            if (ESelectedAction.EValue == DesignerText.ScrollDown) { ScrollDownToggle = true; }
                            MScrollToggle = true;
                            break;
                        }
                    #endregion
                    #region MouseMoveAbsolute
                    // Absolute moves store the target as x,y in EValue. For 640,360 the editor
                    // gets EMousePosX 640 and EMousePosY 360. A missing y throws
                    // IndexOutOfRangeException, extra fields are ignored, and no scale is read for
                    // this kind.
                    case DesignerText.MouseMoveAbsolute:
                        {
                            MouseLabel = DesignerText.MouseMoveAbsoluteLabel;
                            ShowMouseView = true;
                            string absoluteValue = ESelectedAction.EValue;
                            string absoluteX = (absoluteValue.Split(',')[0]);
                            string absoluteY = (absoluteValue.Split(',')[1]);
                            EMousePosX = Convert.ToInt32(absoluteX);
                            EMousePosY = Convert.ToInt32(absoluteY);
                            MouseType = DesignerText.MouseMoveAbsolute;
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            MMoveAbsoluteToggle = true;
                            break;
                        }
                    #endregion
                    #region MouseMoveRelative
                    // Relative moves add a scale per axis, kept as text in Flag1 and Flag2.
                    case DesignerText.MouseMoveRelative:
                        {
                            MouseLabel = DesignerText.MouseMoveRelativeLabel;
                            ShowMouseView = true;
                            ScaleText = DesignerText.ScaleHint;
                            string relativeValue = ESelectedAction.EValue;
                            string relativeX = (relativeValue.Split(',')[0]);
                            string relativeY = (relativeValue.Split(',')[1]);
                            EMousePosX = Convert.ToInt32(relativeX);
                            EMousePosY = Convert.ToInt32(relativeY);
                            MouseType = DesignerText.MouseMoveRelative;
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            MMoveRelativeToggle = true;
                            XScale = Convert.ToDouble(ESelectedAction.Flag1);
                            YScale = Convert.ToDouble(ESelectedAction.Flag2);
                            ShowMouseMoveBox = true;
                            ShowScaleAdjust = true;
                            break;
                        }
                    #endregion
                    #region MouseMoveandRecenter
                    // Recentering pairs this action with a ReturnToCoordinates action of the same
                    // command.
                    case DesignerText.MouseMoveAndRecenter:
                        {
                            MouseLabel = DesignerText.MouseMoveAndRecenterLabel;
                            ShowMouseView = true;
                            ScaleText = DesignerText.ScaleHint;
                            string recenterValue = ESelectedAction.EValue;
                            string recenterX = (recenterValue.Split(',')[0]);
                            string recenterY = (recenterValue.Split(',')[1]);
                            EMousePosX = Convert.ToInt32(recenterX);
                            EMousePosY = Convert.ToInt32(recenterY);
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            MouseType = DesignerText.MouseMoveAndRecenter;
                            // The pair is found by equal Flag1 text, the same field that holds the
                            // X scale. The loop does not stop at a hit, so the last matching
                            // action wins, and with no match ReturnToCords keeps whatever it held
                            // before. ESelectedCmd must be set here.
                            foreach (var action in ESelectedCmd.ActionList)
                            {
                                if (action.Flag1 == ESelectedAction.Flag1 && action.EType == DesignerText.ReturnToCoordinates) { ReturnToCords = action; }
                            }
                            MMoveandRecenterToggle = true;
                            XScale = Convert.ToDouble(ESelectedAction.Flag1);
                            YScale = Convert.ToDouble(ESelectedAction.Flag2);
                            ShowMouseMoveBox = true;
                            ShowScaleAdjust = true;
                            break;
                        }
                    #endregion
                    #region ReturnToCoordinates
                    // A ReturnToCoordinates action is only read through its paired move, so
                    // nothing is loaded here. Edit mode stays on from the resets above, and the
                    // refresh after the switch still runs.
                    case DesignerText.ReturnToCoordinates:
                        {
                            break;
                        }
                    #endregion
                    #region MousePointToPointStart
                    // Point-to-point start and end share MPTPToggle and pair with
                    // ReturnToCoordinates actions by equal KeyLock text rather than Flag1. The
                    // start fills XScale and YScale and shows only the start scale controls.
                    case DesignerText.MousePointToPointStart:
                        {
                            MouseLabel = DesignerText.MousePointToPointStartLabel;
                            ShowMouseView = true;
                            ScaleText = DesignerText.PointToPointScaleHint;
                            string startValue = ESelectedAction.EValue;
                            string startX = (startValue.Split(',')[0]);
                            string startY = (startValue.Split(',')[1]);
                            EMousePosX = Convert.ToInt32(startX);
                            EMousePosY = Convert.ToInt32(startY);
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            MouseType = DesignerText.MousePointToPointStart;
                            foreach (var action in ESelectedCmd.ActionList)
                            {
                                // As with recentering, the last match wins, and no match leaves
                                // ReturnToCordsStart at its earlier value.
                                if (action.KeyLock == ESelectedAction.KeyLock && action.EType == DesignerText.ReturnToCoordinates) { ReturnToCordsStart = action; }
                            }
                            MPTPToggle = true;
                            XScale = Convert.ToDouble(ESelectedAction.Flag1);
                            YScale = Convert.ToDouble(ESelectedAction.Flag2);
                            ShowMouseMoveBox = true;
                            ShowScaleAdjust = true;
                            ShowScaleAdjustEnd = false;
                            break;
                        }
                    #endregion
                    #region MousePointToPointEnd
                    // The end point writes its scale to XScaleEnd and YScaleEnd and shows only the
                    // end scale controls. Unlike the start, it leaves ScaleText as it was.
                    case DesignerText.MousePointToPointEnd:
                        {
                            MouseLabel = DesignerText.MousePointToPointEndLabel;
                            ShowMouseView = true;
                            string endValue = ESelectedAction.EValue;
                            string endX = (endValue.Split(',')[0]);
                            string endY = (endValue.Split(',')[1]);
                            EMousePosX = Convert.ToInt32(endX);
                            EMousePosY = Convert.ToInt32(endY);
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            MouseType = DesignerText.MousePointToPointEnd;
                            foreach (var action in ESelectedCmd.ActionList)
                            {
                                // Matched by KeyLock like the start, so a start, its end and their
                                // return actions share one KeyLock value; the last match wins.
                                if (action.KeyLock == ESelectedAction.KeyLock && action.EType == DesignerText.ReturnToCoordinates) { ReturnToCordsEnd = action; }
                            }
                            MPTPToggle = true;
                            XScaleEnd = Convert.ToDouble(ESelectedAction.Flag1);
                            YScaleEnd = Convert.ToDouble(ESelectedAction.Flag2);
                            ShowMouseMoveBox = true;
                            ShowScaleAdjust = false;
                            ShowScaleAdjustEnd = true;
                            break;
                        }
                    #endregion
                    #region InfoOnlyAction
                    // Info-only actions open no editor panel; the help text is the only change
                    // besides the edit-mode resets above.
                    case DesignerText.InfoOnlyAction:
                        {
                            HelpContent = DesignerText.InfoOnlyActionHelp;
                            break;
                        }
                    #endregion
                    #region MouseMoveAbsoluteRoundTrip
                    // Round trip loads its coordinates like the absolute move but also reads the
                    // two scale flags and shows the scale controls.
                    case DesignerText.MouseMoveAbsoluteRoundTrip:
                        {
                            MouseType = DesignerText.MouseMoveAbsoluteRoundTrip;
                            MouseLabel = DesignerText.MouseMoveAbsoluteRoundTripLabel;
                            ShowMouseView = true;
                            ScaleText = DesignerText.ScaleHint;
                            string roundTripValue = ESelectedAction.EValue;
                            string roundTripX = (roundTripValue.Split(',')[0]);
                            string roundTripY = (roundTripValue.Split(',')[1]);
                            EMousePosX = Convert.ToInt32(roundTripX);
                            EMousePosY = Convert.ToInt32(roundTripY);
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            XScale = Convert.ToDouble(ESelectedAction.Flag1);
                            YScale = Convert.ToDouble(ESelectedAction.Flag2);
                            MMARToggle = true;
                            ShowMouseMoveBox = true;
                            ShowScaleAdjust = true;
                            break;
                        }
                    #endregion
                    #region HoldDelay
                    // Hold delay, app load and website load each keep their whole value in EValue
                    // and read neither repeat nor hold.
                    case DesignerText.HoldDelay:
                        {
                            ShowHoldView = true;
                            ESelectedKey = ESelectedAction.EValue;
                            break;
                        }
                    #endregion
                    #region AppLoad
                    case DesignerText.AppLoad:
                        {
                            ShowLoadAppView = true;
                            ESelectedKey = ESelectedAction.EValue;
                            break;
                        }
                    #endregion
                    #region WebLoad
                    case DesignerText.WebLoad:
                        {
                            ShowLoadWebsiteView = true;
                            ESelectedKey = ESelectedAction.EValue;
                            break;
                        }
                    #endregion
                    #region ChangeMode
                    // The mode kinds reload the modes for the edited mode's GPName before
                    // refreshing the view, then clear ESelectedMode so that no mode is
                    // preselected. ModeBeingEdited must be set.
                    case DesignerText.ChangeMode:
                        {
                            GetModes(ModeBeingEdited.GPName);
                            RefreshDaModeView();
                            ESelectedMode = null;
                            IsFirstLoadedSelected = false;
                            // The checkbox is ticked only when KeyLock is exactly this literal;
                            // empty or any other text leaves it clear. Switch-to and load mode
                            // leave it untouched.
                            IsClearKeyMonitorsChecked = ESelectedAction.KeyLock == "RandomMp3List";
                            ShowChangeToView = true;
                            break;
                        }
                    #endregion
                    #region SwitchToMode
                    // Same steps as change mode, without the clear-key-monitors checkbox.
                    case DesignerText.SwitchToMode:
                        {
                            GetModes(ModeBeingEdited.GPName);
                            RefreshDaModeView();
                            IsFirstLoadedSelected = false;
                            ESelectedMode = null;
                            ShowChangeToView = true;
                            break;
                        }
                    #endregion
                    #region LoadMode
                    case DesignerText.LoadMode:
                        {
                            GetModes(ModeBeingEdited.GPName);
                            RefreshDaModeView();
                            IsFirstLoadedSelected = false;
                            ESelectedMode = null;
                            ShowChangeToView = true;
                            break;
                        }
                    #endregion
                    #region LoadPlugin
                    // InstalledPlugins is emptied before GetPluginData and RefreshPluginList run,
                    // so entries those calls add are not wiped by the clear.
                    case DesignerText.LoadPlugin:
                        {
                            InstalledPlugins.Clear();
                            ShowLoadPluginView = true;
                            GetPluginData();
                            RefreshPluginList();
                            break;
                        }
                    #endregion
                    #region SendText
                    // Send text keeps its text in EValue and reads a repeat count but no hold.
                    case DesignerText.SendText:
                        {
                            ShowSendTextView = true;
                            Repeat = ESelectedAction.ERepeat;
                            ESelectedKey = ESelectedAction.EValue;
                            break;
                        }
                    #endregion
                    #region PlayMp3
                    case DesignerText.PlayMp3:
                        {
                            ShowMp3View = true;
                            ESelectedKey = ESelectedAction.EValue;
                            Repeat = ESelectedAction.ERepeat;
                            // Flag1 holds "RandomMp3List" for a random sound from the list and
                            // "KeyLoad" for the one file, as AddMp3Action writes it.
                            if (ESelectedAction.Flag1 != string.Empty)
                            {
                                IsRandomMp3Checked = ESelectedAction.Flag1 == "RandomMp3List";
                            }
                            else { IsRandomMp3Checked = false; }
                            break;
                        }
                    #endregion
                    #region ExecuteCommand
                    case DesignerText.ExecuteCommand:
                        {
                            ShowExecuteCmdView = true;
                            Repeat = ESelectedAction.ERepeat;
                            HoldBetween = ESelectedAction.EHold;
                            // The executable commands are loaded first and the selection cleared
                            // after, so the list opens with nothing chosen.
                            LoadExecutableCommands();
                            ESelectedExecCmd = null;
                            // With no arguments, string.Format returns the help text with doubled
                            // braces collapsed to one; a placeholder such as {0} in it would throw
                            // FormatException.
                            HelpContent = string.Format(DesignerText.ExecuteCommandHelp);
                            break;
                        }
                    #endregion
                    #region ExecuteEventCommand
                    // Event commands show the same panel but load no list, repeat, hold or help
                    // text.
                    case DesignerText.ExecuteEventCommand:
                        {
                            ShowExecuteCmdView = true;
                            ESelectedExecCmd = null;
                            break;
                        }
                    #endregion
                    // An unknown EType undoes the edit-mode resets and returns to add mode with
                    // the notes view shown; the refresh below still runs.
                    default:
                        {
                            ShowNotesView = true;
                            EditModeActive = false;
                            AddModeActive = true;
                            IsUnlocked = true;
                            break;
                        }
                }
                // Runs after every branch, the default included, but not on the locked path.
                RefreshAfterActionEdit();
                ShowNewActionHeader = false;
            }
        }
    }
}
