/*
 * Applies, cancels and duplicates edits to the selected step (ESelectedAction) of the selected
 * command (ESelectedCmd). ApplyActionEdit works out which editor panel flag is on and checks that
 * panel's inputs. It then writes them into the step's EValue, EType, EHold, ERepeat, KeyLock and
 * Flag fields. Mouse-move edits also rescale the point by display scale and rewrite linked
 * MOUSEMOVE steps in the same command. A successful apply or any cancel closes the panel, leaves
 * edit mode for add mode and shows the notes panel; applies end in RefreshAfterActionEdit, while
 * CancelActionEdit resets the panel's inputs instead. AdvancedOptions appends a copy of the
 * selected step to the command.
 */
using PluginDesigner.Properties;
using PluginDesigner.Models;
using static PluginDesigner.Models.ECommand;
using SimpleWPF.ViewModels;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using PluginDesigner.Views;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Runs one block for each editor panel flag that is on. The blocks are separate if
        /// statements, not else-if, so each flag that is set gets its block in turn. A failed check
        /// sets ErrorMessage and ShowErrorMessage and leaves the panel open with the step
        /// unchanged. A passing block writes the step, closes its panel, returns to add mode and
        /// calls RefreshAfterActionEdit.
        /// </summary>
        private void ApplyActionEdit()
        {
            // IsUnlocked becomes true before any check, so it is true even when validation fails
            // and the panel stays open.
            IsUnlocked = true;
            // Key panel: the order of the branches sets the rules. A combo is checked first, then
            // the two reset flags, then the blank-key check for every other key type.
            if (ShowKeyView)
            {
                // A key combo step needs a key and at least one modifier. Other key types need only
                // a key.
                if (KeyType == DesignerText.KeyCombo)
                {
                    // IsNullOrWhiteSpace refuses a null, empty or space-only key.
                    if (string.IsNullOrWhiteSpace(ESelectedKey))
                    {
                        // On this error path nothing on the step is written and ShowKeyView stays
                        // true, so the input can be corrected and applied again.
                        ErrorMessage = Properties.Resources.KeyInputIsEmpty;
                        ShowErrorMessage = true;
                    }
                    else if (!LShiftToggle && !RShiftToggle && !LCtrlToggle && !RCtrlToggle && !LAltToggle && !RAltToggle)
                    {
                        // Key is set to press and release
                        ErrorMessage = Properties.Resources.KeyInputEmptyMods;
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        // Builds the six-slot value "shift,alt,ctrl,key,holdBefore,holdAfter".
                        // Unused modifier slots stay empty so every field keeps its position. For
                        // example, LShift with A and holds of 5 and 5 gives "LShiftKey,,,A,5,5".
                        var keyValue = new string[6];
                        // When both the left and right toggle of a pair are on, the right one is
                        // assigned second and wins, so LShift plus RShift stores the right-shift
                        // text. Alt and ctrl follow the same rule.
                        if (LShiftToggle || RShiftToggle)
                        {
                            if (LShiftToggle) { keyValue[0] = DesignerText.LeftShift; }
                            if (RShiftToggle) { keyValue[0] = DesignerText.RightShift; }
                        }
                        else
                        {
                            keyValue[0] = string.Empty;
                        }

                        if (LAltToggle || RAltToggle)
                        {
                            if (LAltToggle) { keyValue[1] = DesignerText.LeftAlt; }
                            if (RAltToggle) { keyValue[1] = DesignerText.RightAlt; }
                        }
                        else
                        {
                            keyValue[1] = string.Empty;
                        }

                        if (LCtrlToggle || RCtrlToggle)
                        {
                            if (LCtrlToggle) { keyValue[2] = DesignerText.LeftCtrl; }
                            if (RCtrlToggle) { keyValue[2] = DesignerText.RightCtrl; }
                        }
                        else
                        {
                            keyValue[2] = string.Empty;
                        }

                        keyValue[3] = ESelectedKey;

                        // The before and after holds travel inside EValue itself; the delay
                        // between steps, HoldBetween, goes to EHold instead.
                        keyValue[4] = HoldBefore.ToString();
                        keyValue[5] = HoldAfter.ToString();
                        
                        // string.Join puts a comma between all six slots even when some are empty,
                        // so the stored value always has exactly five commas.
                        ESelectedAction.EValue = string.Join(",", keyValue);
                        // Unlike the other key branches, the combo branch does not write KeyLock,
                        // so the step keeps whatever lock text it had before.
                        ESelectedAction.EType = KeyType;
                        ESelectedAction.EHold = HoldBetween;
                        ESelectedAction.ERepeat = Repeat;

                        // On success the key panel closes and the editor returns to add mode with
                        // the notes panel shown.
                        ShowKeyView = false;
                        IsUnlocked = true;
                        EditModeActive = false;
                        AddModeActive = true;
                        ShowNotesView = true;
                        ShowNotesView = true;
                        ShowErrorMessage = false;
                        RefreshAfterActionEdit();
                    }
                }
                else if (ResetAllKeyMonitors)
                {
                    // The two reset flags are tested before the blank-key check, so with either of
                    // them set an empty or blank ESelectedKey is accepted and stored as it is.
                    ESelectedAction.EValue = ESelectedKey;
                    ESelectedAction.EType = KeyType;
                    ESelectedAction.EHold = HoldBetween;
                    ESelectedAction.ERepeat = Repeat;
                    // KeyLock takes KeyLockStatus as text, "True" or "False". The mouse pairing
                    // code later compares these strings to find linked steps.
                    ESelectedAction.KeyLock = KeyLockStatus.ToString();

                    ShowKeyView = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    ShowNotesView = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
                else if (ResetAllCmdLocks)
                {
                    ESelectedAction.EValue = ESelectedKey;
                    ESelectedAction.EType = KeyType;
                    ESelectedAction.EHold = HoldBetween;
                    ESelectedAction.ERepeat = Repeat;
                    ESelectedAction.KeyLock = KeyLockStatus.ToString();

                    ShowKeyView = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    ShowNotesView = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
                else if (string.IsNullOrWhiteSpace(ESelectedKey))
                {
                    // Key is set to something other than press and release
                    ErrorMessage = Properties.Resources.KeyInputIsEmpty;
                    ShowErrorMessage = true;
                }
                else
                {
                    // Any other key type stores the non-blank key on its own, without the combo's
                    // six-slot layout.
                    ESelectedAction.EValue = ESelectedKey;
                    ESelectedAction.EType = KeyType;
                    ESelectedAction.EHold = HoldBetween;
                    ESelectedAction.ERepeat = Repeat;
                    ESelectedAction.KeyLock = KeyLockStatus.ToString();

                    ShowKeyView = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    ShowNotesView = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
            }
            // Mouse panel: MouseType picks the branch. If it matches none of the named move or
            // scroll types, a click is assumed, and one of the left, right and middle toggles must
            // be on.
            if (ShowMouseView)
            {
                if (MouseType == DesignerText.MouseMoveAbsolute)
                {
                    // While ShowMouseStopBtn is true, the edit is refused with an error and
                    // nothing is written.
                    if(ShowMouseStopBtn){
                        ErrorMessage = Properties.Resources.MouseInputStopBtn;
                        ShowErrorMessage = true;
                    } else {
                        // string.Format with no arguments returns the resource text with doubled
                        // braces collapsed; a placeholder in that text would throw
                        // FormatException.
                        HelpContent = string.Format(Properties.Resources.SelvedorInAppHelpContent);
                        var tmpNum1 = Convert.ToString(EMousePosX);
                        var tmpNum2 = Convert.ToString(EMousePosY);
                        // Clicks store the point as "x,y" unscaled and leave Flag1/Flag2
                        // untouched; the paired MOUSEMOVE (same KeyLock) returns by the negated
                        // point, and the pairing lock stays.
                        ESelectedKey = string.Join(",", tmpNum1, tmpNum2);
                        // Only EValue changes here. Flag1 and Flag2 stay as they were because this
                        // branch never rescales.
                        ESelectedAction.EValue = ESelectedKey;
                        // FinishMouseEdit(true) skips the KeyLock write, so the lock used just now
                        // to find the linked steps is still the step's lock afterwards.
                        SetPairedReturnMoves();

                        //finish edit
                        FinishMouseEdit(true);
                    }
                }
                else if (MouseType == DesignerText.MouseMoveAbsoluteRoundTrip)
                {
                    // Round trip: only the edited step is rescaled; no other step in the command
                    // is touched.
                    HelpContent = string.Format(Properties.Resources.SelvedorInAppMouseHelpContent);
                    //figure out mouse position according to multi monitor drag relationship
                    double flag1 = Convert.ToDouble(ESelectedAction.Flag1);
                    double flag2 = Convert.ToDouble(ESelectedAction.Flag2);
                    // The new coordinate is x minus x times (saved scale minus current scale). For
                    // example, Flag1 1.25, XScale 1.5 and x 400 give a difference of -0.25, a
                    // correction of -100 and a stored x of 500.
                    double xScaleDifference = flag1 - XScale;
                    double yScaleDifference = flag2 - YScale;

                    // A zero current scale on either axis skips rescaling: the raw point is
                    // stored, and Flag1 and Flag2 keep the old scale.
                    if (XScale != 0 && YScale != 0)
                    {
                        double valCalcX = EMousePosX * xScaleDifference;
                        double valCalcY = EMousePosY * yScaleDifference;

                        // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5
                        // becomes 4 before the cast to int.
                        EMousePosX = (int)Math.Round(EMousePosX - valCalcX);
                        EMousePosY = (int)Math.Round(EMousePosY - valCalcY);

                        var tmpNum1 = Convert.ToString(EMousePosX);
                        var tmpNum2 = Convert.ToString(EMousePosY);
                        ESelectedKey = string.Join(",", tmpNum1, tmpNum2);
                        ESelectedAction.EValue = ESelectedKey;

                        // The step now records the scale it was saved under, so the next edit
                        // measures its difference from this scale.
                        ESelectedAction.Flag1 = XScale.ToString();
                        ESelectedAction.Flag2 = YScale.ToString();
                    }
                    else
                    {
                        // string.Join formats the ints itself, giving the same "x,y" text as the
                        // scaled path.
                        ESelectedKey = string.Join(",", EMousePosX, EMousePosY);
                        ESelectedAction.EValue = ESelectedKey;
                    }

                    //finish edit
                    FinishMouseEdit();
                }
                else if (MouseType == DesignerText.MouseMoveAndRecenter)
                {
                    // Move and recenter: the Flag1-linked return moves are first written from the
                    // unscaled point. After that, the point and the KeyLock-linked moves are
                    // rescaled.
                    HelpContent = string.Format(Properties.Resources.SelvedorInAppMouseHelpContent);

                    //adjust back mouse position to center of screen
                    if (ReturnToCords is not null)
                    {
                        // Negates the recorded offset so the matching MOUSEMOVE steps send the
                        // pointer back the way it came. For example, 300,-120 becomes -300,120.
                        // The steps are matched on Flag1 here, but on KeyLock in the later
                        // branches.
                        int revAdjValX = EMousePosX * -1;
                        int revAdjValY = EMousePosY * -1;
                        var revAdjDragDest = string.Join(",", revAdjValX, revAdjValY);
                        // Flag1 is compared as text before it is replaced by the new scale, so the
                        // steps matched are those saved under the same old scale text.
                        foreach (var pair in ESelectedCmd!.ActionList)
                        {
                            if (pair.Flag1 == ESelectedAction.Flag1 && pair.EType == "MOUSEMOVE") {
                                pair.EValue = revAdjDragDest;
                            }
                        }
                    }

                    //figure out mouse position according to multi monitor drag relationship
                    double flag1 = Convert.ToDouble(ESelectedAction.Flag1);
                    double flag2 = Convert.ToDouble(ESelectedAction.Flag2);
                    double xScaleDifference = flag1 - XScale;
                    double yScaleDifference = flag2 - YScale;

                    // The same zero-scale rule applies: with a zero current scale, neither this
                    // step nor its linked moves are rescaled.
                    if (XScale != 0 && YScale != 0)
                    {
                        double valCalcX = EMousePosX * xScaleDifference;
                        double valCalcY = EMousePosY * yScaleDifference;

                        EMousePosX = (int)Math.Round(EMousePosX - valCalcX);
                        EMousePosY = (int)Math.Round(EMousePosY - valCalcY);

                        var tmpNum1 = Convert.ToString(EMousePosX);
                        var tmpNum2 = Convert.ToString(EMousePosY);
                        ESelectedKey = string.Join(",", tmpNum1, tmpNum2);
                        ESelectedAction.EValue = ESelectedKey;

                        ESelectedAction.Flag1 = XScale.ToString();
                        ESelectedAction.Flag2 = YScale.ToString();

                        // Linked MOUSEMOVE steps with the same KeyLock are rescaled with the
                        // same difference and take the new scale. Each EValue must split on ','
                        // into at least two numbers, or the index or conversion throws.
                        foreach (var pair in ESelectedCmd!.ActionList)
                        {
                            // string == compares by value, so steps whose KeyLock is null also
                            // match an edited step whose KeyLock is null.
                            if (pair.KeyLock == ESelectedAction.KeyLock && pair.EType == "MOUSEMOVE") {
                                // A linked step that also matched the Flag1 loop above is rescaled
                                // here from the negated point written there.
                                var tmpEValue = pair.EValue!;
                                var tmpEValX = tmpEValue.Split(',')[0];
                                var tmpEValY = tmpEValue.Split(',')[1];
                                var tmpEValXNum = Convert.ToDouble(tmpEValX);
                                var tmpEValYNum = Convert.ToDouble(tmpEValY);
                                double tmpEXCalc = tmpEValXNum * xScaleDifference;
                                double tmpEYCalc = tmpEValYNum * yScaleDifference;
                                tmpEValXNum = (int)Math.Round(tmpEValXNum - tmpEXCalc);
                                tmpEValYNum = (int)Math.Round(tmpEValYNum - tmpEYCalc);
                                var tmpNum6 = Convert.ToString(tmpEValXNum);
                                var tmpNum7 = Convert.ToString(tmpEValYNum);
                                // ESelectedKey is overwritten on each match, so after the loop it
                                // holds the last linked step's value, not the edited step's. The
                                // edited step's EValue was already set above.
                                ESelectedKey = string.Join(",", tmpNum6, tmpNum7);
                                pair.EValue = ESelectedKey;
                                // Linked steps take the same new scale, so later edits compute one
                                // shared difference for the whole group.
                                pair.Flag1 = XScale.ToString();
                                pair.Flag2 = YScale.ToString();
                            }
                        }
                    }
                    else
                    {
                        ESelectedKey = string.Join(",", EMousePosX, EMousePosY);
                        ESelectedAction.EValue = ESelectedKey;
                    }

                    //finish edit
                    FinishMouseEdit();
                }
                else if (MouseType == Resources.MouseMoveReleaseLabel) {
                    // Release move: SetPairedReturnMoves writes the negated, unscaled point to the
                    // KeyLock partners before rescaling, and the loop below then rescales those
                    // partners from that value. For example, x 400 with a difference of -0.25
                    // makes each partner -400 and then -500, while the step itself becomes 500.
                    HelpContent = string.Format(Properties.Resources.SelvedorInAppMouseHelpContent);

                    //adjust back mouse position to center of screen
                    SetPairedReturnMoves();

                    //figure out mouse position according to multi monitor drag relationship
                    double flag1 = Convert.ToDouble(ESelectedAction.Flag1);
                    double flag2 = Convert.ToDouble(ESelectedAction.Flag2);
                    double xScaleDifference = flag1 - XScale;
                    double yScaleDifference = flag2 - YScale;

                    if (XScale != 0 && YScale != 0)
                    {
                        double valCalcX = EMousePosX * xScaleDifference;
                        double valCalcY = EMousePosY * yScaleDifference;

                        EMousePosX = (int)Math.Round(EMousePosX - valCalcX);
                        EMousePosY = (int)Math.Round(EMousePosY - valCalcY);

                        var tmpNum1 = Convert.ToString(EMousePosX);
                        var tmpNum2 = Convert.ToString(EMousePosY);
                        ESelectedKey = string.Join(",", tmpNum1, tmpNum2);
                        ESelectedAction.EValue = ESelectedKey;

                        ESelectedAction.Flag1 = XScale.ToString();
                        ESelectedAction.Flag2 = YScale.ToString();

                        foreach (var pair in ESelectedCmd!.ActionList)
                        {
                            if (pair.KeyLock == ESelectedAction.KeyLock && pair.EType == "MOUSEMOVE") {
                                var tmpEValue = pair.EValue!;
                                var tmpEValX = tmpEValue.Split(',')[0];
                                var tmpEValY = tmpEValue.Split(',')[1];
                                var tmpEValXNum = Convert.ToDouble(tmpEValX);
                                var tmpEValYNum = Convert.ToDouble(tmpEValY);
                                double tmpEXCalc = tmpEValXNum * xScaleDifference;
                                double tmpEYCalc = tmpEValYNum * yScaleDifference;
                                tmpEValXNum = (int)Math.Round(tmpEValXNum - tmpEXCalc);
                                tmpEValYNum = (int)Math.Round(tmpEValYNum - tmpEYCalc);
                                var tmpNum6 = Convert.ToString(tmpEValXNum);
                                var tmpNum7 = Convert.ToString(tmpEValYNum);
                                ESelectedKey = string.Join(",", tmpNum6, tmpNum7);
                                pair.EValue = ESelectedKey;
                                pair.Flag1 = XScale.ToString();
                                pair.Flag2 = YScale.ToString();
                            }
                        }
                    }
                    else
                    {
                        ESelectedKey = string.Join(",", EMousePosX, EMousePosY);
                        ESelectedAction.EValue = ESelectedKey;
                    }

                    // This ending stores EType from the label but does not write EHold, ERepeat or
                    // KeyLock, unlike FinishMouseEdit. The step therefore keeps its old hold,
                    // repeat and lock, and its partners stay matched.
                    ESelectedAction.EType = Resources.MouseMoveReleaseLabel;
                    ShowMouseView = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    LMouseToggle = false;
                    RMouseToggle = false;
                    MMouseToggle = false;
                    ShowNotesView = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
                else if (MouseType == Resources.MouseMovePressLabel) {
                    // Press move: the same steps as the release branch, except that the
                    // difference, the zero check and the stored scales use XScaleEnd and
                    // YScaleEnd.
                    HelpContent = string.Format(Properties.Resources.SelvedorInAppMouseHelpContent);

                    //adjust back mouse position to center of screen
                    SetPairedReturnMoves();

                    //figure out mouse position according to multi monitor drag relationship
                    double flag1 = Convert.ToDouble(ESelectedAction.Flag1);
                    double flag2 = Convert.ToDouble(ESelectedAction.Flag2);
                    double xScaleDifference = flag1 - XScaleEnd;
                    double yScaleDifference = flag2 - YScaleEnd;

                    // If either end scale is zero, the raw point is stored and Flag1 and Flag2
                    // keep the old scale. The partners keep the negated point from
                    // SetPairedReturnMoves.
                    if (XScaleEnd != 0 && YScaleEnd != 0)
                    {
                        double valCalcX = EMousePosX * xScaleDifference;
                        double valCalcY = EMousePosY * yScaleDifference;

                        EMousePosX = (int)Math.Round(EMousePosX - valCalcX);
                        EMousePosY = (int)Math.Round(EMousePosY - valCalcY);

                        var tmpNum1 = Convert.ToString(EMousePosX);
                        var tmpNum2 = Convert.ToString(EMousePosY);
                        ESelectedKey = string.Join(",", tmpNum1, tmpNum2);
                        ESelectedAction.EValue = ESelectedKey;

                        ESelectedAction.Flag1 = XScaleEnd.ToString();
                        ESelectedAction.Flag2 = YScaleEnd.ToString();

                        foreach (var pair in ESelectedCmd!.ActionList)
                        {
                            if (pair.KeyLock == ESelectedAction.KeyLock && pair.EType == "MOUSEMOVE") {
                                var tmpEValue = pair.EValue!;
                                var tmpEValX = tmpEValue.Split(',')[0];
                                var tmpEValY = tmpEValue.Split(',')[1];
                                var tmpEValXNum = Convert.ToDouble(tmpEValX);
                                var tmpEValYNum = Convert.ToDouble(tmpEValY);
                                double tmpEXCalc = tmpEValXNum * xScaleDifference;
                                double tmpEYCalc = tmpEValYNum * yScaleDifference;
                                tmpEValXNum = (int)Math.Round(tmpEValXNum - tmpEXCalc);
                                tmpEValYNum = (int)Math.Round(tmpEValYNum - tmpEYCalc);
                                var tmpNum6 = Convert.ToString(tmpEValXNum);
                                var tmpNum7 = Convert.ToString(tmpEValYNum);
                                ESelectedKey = string.Join(",", tmpNum6, tmpNum7);
                                pair.EValue = ESelectedKey;
                                pair.Flag1 = XScaleEnd.ToString();
                                pair.Flag2 = YScaleEnd.ToString();
                            }
                        }
                    }
                    else
                    {
                        ESelectedKey = string.Join(",", EMousePosX, EMousePosY);
                        ESelectedAction.EValue = ESelectedKey;
                    }

                    // Same ending as the release branch: hold, repeat and KeyLock are left as they
                    // were.
                    ESelectedAction.EType = Resources.MouseMovePressLabel;
                    ShowMouseView = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    LMouseToggle = false;
                    RMouseToggle = false;
                    MMouseToggle = false;
                    ShowNotesView = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
                else if (MouseType == Resources.MouseDragLabel) {
                    // Drag: rescaled against XScale and YScale like the round trip, with no linked
                    // steps changed. FinishMouseEdit then resets KeyLock from KeyLockStatus.
                    HelpContent = string.Format(Properties.Resources.SelvedorInAppMouseHelpContent);

                    //figure out mouse position according to multi monitor drag relationship
                    double flag1 = Convert.ToDouble(ESelectedAction.Flag1);
                    double flag2 = Convert.ToDouble(ESelectedAction.Flag2);
                    double xScaleDifference = flag1 - XScale;
                    double yScaleDifference = flag2 - YScale;

                    if (XScale != 0 && YScale != 0)
                    {
                        double valCalcX = EMousePosX * xScaleDifference;
                        double valCalcY = EMousePosY * yScaleDifference;

                        EMousePosX = (int)Math.Round(EMousePosX - valCalcX);
                        EMousePosY = (int)Math.Round(EMousePosY - valCalcY);

                        var tmpNum1 = Convert.ToString(EMousePosX);
                        var tmpNum2 = Convert.ToString(EMousePosY);
                        ESelectedKey = string.Join(",", tmpNum1, tmpNum2);
                        ESelectedAction.EValue = ESelectedKey;

                        ESelectedAction.Flag1 = XScale.ToString();
                        ESelectedAction.Flag2 = YScale.ToString();
                    }
                    else
                    {
                        ESelectedKey = string.Join(",", EMousePosX, EMousePosY);
                        ESelectedAction.EValue = ESelectedKey;
                    }

                    //finish edit
                    FinishMouseEdit();
                }
                else if (MouseType == DesignerText.MouseScroll)
                {
                    // With neither direction on, the error is set and nothing else runs, since
                    // both of the checks that follow fail.
                    if (ScrollUpToggle == false && ScrollDownToggle == false)
                    {
                        ErrorMessage = Properties.Resources.ScrollWhlBtn;
                        ShowErrorMessage = true;
                    }
                    // The two toggles are checked separately. With both on, FinishMouseEdit runs
                    // twice and the down value is the one left in EValue.
                    if(ScrollUpToggle){
                        ESelectedKey = Resources.MouseWheelUpButton;
                        ESelectedAction.EValue = ESelectedKey;
                        FinishMouseEdit();
                    }
                    if(ScrollDownToggle){
                        ESelectedKey = Resources.MouseWheelDownButton;
                        ESelectedAction.EValue = ESelectedKey;
                        FinishMouseEdit();
                    }
                }
                else if (LMouseToggle == false && MMouseToggle == false && RMouseToggle == false)
                {
                    // Reached for click types when no button toggle is on.
                    ErrorMessage = Properties.Resources.MouseClickBtn;
                    ShowErrorMessage = true;
                }
                else if (LMouseToggle == true)
                {
                    // Left is tested first, then right, then middle, so with several toggles on
                    // only the first in that order is stored.
                    ESelectedKey = Resources.LMouseButton;
                    ESelectedAction.EValue = ESelectedKey;
                    FinishMouseEdit();
                }
                else if (RMouseToggle == true)
                {
                    ESelectedKey = Resources.RMouseButton;
                    ESelectedAction.EValue = ESelectedKey;
                    FinishMouseEdit();
                }
                else if (MMouseToggle == true)
                {
                    ESelectedKey = Resources.MMouseButton;
                    ESelectedAction.EValue = ESelectedKey;
                    FinishMouseEdit();
                }
            }
            // Hold panel: an empty key is refused, but whitespace passes this check.
            if (ShowHoldView)
            {
                if (string.IsNullOrEmpty(ESelectedKey))
                {
                    ErrorMessage = Properties.Resources.KeyInputEmptyNum;
                    ShowErrorMessage = true;
                }
                else
                {
                    // Only characters found in ECMDKeyList are kept, in their original order. If
                    // none are found, EValue becomes the empty string, because the emptiness check
                    // ran on the unfiltered text.
                    var allowedNumbers = ESelectedKey.Where(ch => PluginDesignerModel.ECMDKeyList.Contains(ch));
                    var timeValue = String.Concat(allowedNumbers);
                    ESelectedAction.EValue = timeValue;
                    // EType, EHold and ERepeat are not written here; only the filtered value
                    // changes.
                    ShowHoldView = false;
                    ShowNotesView = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
            }
            // App panel: the path text is stored as typed. Only null or empty text is refused, and
            // no file check is made here.
            if (ShowLoadAppView)
            {
                if (string.IsNullOrEmpty(ESelectedKey))
                {
                    ErrorMessage = Properties.Resources.KeyInputEmptyPath;
                    ShowErrorMessage = true;
                }
                else
                {
                    ESelectedAction.EValue = ESelectedKey;
                    ShowLoadAppView = false;
                    ShowNotesView = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
            }
            // Website panel: the same rule as the app panel, and the text is stored as typed.
            if (ShowLoadWebsiteView)
            {
                if (string.IsNullOrEmpty(ESelectedKey))
                {
                    ErrorMessage = Properties.Resources.KeyInputEmptyWeb;
                    ShowErrorMessage = true;
                }
                else
                {
                    ESelectedAction.EValue = ESelectedKey;
                    ShowLoadWebsiteView = false;
                    ShowNotesView = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
            }
            // Change-to panel: the options are tested in order of priority: last active, last
            // master, master command set, then a chosen mode. Every success writes KeyLock as one
            // of two literal strings picked by IsClearKeyMonitorsChecked, and clears Modes.
            if (ShowChangeToView)
            {
                if (IsLoadLastActiveChecked)
                {
                    // The last-active and last-master options need no selected mode, so they never
                    // produce the NoMode error.
                    ESelectedAction.EValue = Resources.ChangeToPrevTempMode;
                    ESelectedAction.EType = Resources.ChangeToPrevTempModeLabel;
                    ESelectedAction.KeyLock = IsClearKeyMonitorsChecked ? "RandomMp3List" : "KeyLoad";
                    // Modes is used with a null-forgiving access, so it must be non-null here or
                    // Clear throws a NullReferenceException.
                    Modes!.Clear();

                    ShowChangeToView = false;
                    ShowNotesView = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
                else if (IsLoadLastMasterChecked)
                {
                    // Same as the last-active option, but with the master-mode value and label.
                    ESelectedAction.EValue = Resources.ChangeToPrevMasterMode;
                    ESelectedAction.EType = Resources.ChangeToPrevMasterLabel;
                    ESelectedAction.KeyLock = IsClearKeyMonitorsChecked ? "RandomMp3List" : "KeyLoad";
                    Modes!.Clear();

                    ShowChangeToView = false;
                    ShowNotesView = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
                else if (IsMasterCmdSetChecked)
                {
                    // The master option needs a chosen mode, like the plain option, and also
                    // records where the mode being edited is stored.
                    if(ESelectedMode is not null){
                        // The stored path is relative: the plugin name comes from ModeBeingEdited,
                        // the type and name from ESelectedMode. For example, plugin Game, type
                        // Master and name Fly give Game\Master\Fly followed by the mode file
                        // extension.
                        var eValAppend = System.IO.Path.Combine(ModeBeingEdited!.GPName!, ESelectedMode.ModeType!, ESelectedMode.ModeName!);
                        eValAppend += Properties.Resources.ModeFileExtension;

                        // Flag1 gets the absolute path under APPDATA of the mode being edited,
                        // built the same way. Among the change-to options, only this one sets
                        // Flag1.
                        var lastMasterPath = System.IO.Path.Combine(PluginDesignerModel.APPDATA, ModeBeingEdited!.GPName!, ModeBeingEdited.ModeType!, ModeBeingEdited.ModeName!);
                        lastMasterPath += Properties.Resources.ModeFileExtension;
                        ESelectedAction.EValue = eValAppend;
                        ESelectedAction.EType = Resources.ChangeToModeLabel;
                        ESelectedAction.Flag1 = lastMasterPath;
                        ESelectedAction.KeyLock = IsClearKeyMonitorsChecked ? "RandomMp3List" : "KeyLoad";
                        Modes!.Clear();

                        ShowChangeToView = false;
                        ShowNotesView = true;
                        EditModeActive = false;
                        AddModeActive = true;
                        ShowErrorMessage = false;
                        RefreshAfterActionEdit();
                    }
                    else
                    {
                        ErrorMessage = Properties.Resources.NoMode;
                        ShowErrorMessage = true;
                    }
                }
                else
                {
                    // Plain change-to: the same relative path as above, but Flag1 is left as it
                    // was.
                    if (ESelectedMode is not null)
                    {
                        var eValAppend = System.IO.Path.Combine(ModeBeingEdited!.GPName!, ESelectedMode.ModeType!, ESelectedMode.ModeName!);
                        eValAppend += Properties.Resources.ModeFileExtension;

                        ESelectedAction.EValue = eValAppend;
                        ESelectedAction.EType = Resources.ChangeToModeLabel;
                        ESelectedAction.KeyLock = IsClearKeyMonitorsChecked ? "RandomMp3List" : "KeyLoad";
                        Modes!.Clear();

                        ShowChangeToView = false;
                        ShowNotesView = true;
                        EditModeActive = false;
                        AddModeActive = true;
                        ShowErrorMessage = false;
                        RefreshAfterActionEdit();
                    }
                    else
                    {
                        ErrorMessage = Properties.Resources.NoMode;
                        ShowErrorMessage = true;
                    }
                }
            }
            // Plugin panel: the path is built from the selected plugin's own name, type and mode
            // name. The change-to options, by contrast, take the plugin name from ModeBeingEdited.
            // InstalledPlugins is cleared after use.
            if (ShowLoadPluginView)
            {
                // Without a selected plugin, SelectionEmpty is shown and the panel stays open.
                if (ESelectedGamePlugin is not null)
                {
                    var selectedCmdAppend= System.IO.Path.Combine(ESelectedGamePlugin!.GPName!, ESelectedGamePlugin.ModeType!, ESelectedGamePlugin.ModeName!);
                    selectedCmdAppend += Properties.Resources.ModeFileExtension;
                    ESelectedAction.EValue = selectedCmdAppend;
                    InstalledPlugins!.Clear();

                    ShowLoadPluginView = false;
                    ShowNotesView = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
                else
                {
                    ErrorMessage = Properties.Resources.SelectionEmpty;
                    ShowErrorMessage = true;
                }
            }
            // Text panel: empty text is refused. Whitespace-only text passes and is stored along
            // with Repeat.
            if (ShowSendTextView)
            {
                if (string.IsNullOrEmpty(ESelectedKey))
                {
                    ErrorMessage = Properties.Resources.KeyInputEmptyText;
                    ShowErrorMessage = true;
                }
                else
                {
                    ESelectedAction.ERepeat = Repeat;
                    ESelectedAction.EValue = ESelectedKey;
                    ShowSendTextView = false;
                    ShowNotesView = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
            }
            // Mp3 panel: only null or empty input is refused.
            if (ShowMp3View)
            {
                if (string.IsNullOrEmpty(ESelectedKey))
                {
                    ErrorMessage = Properties.Resources.KeyInputEmptyMp3;
                    ShowErrorMessage = true;
                }
                else
                {
                    ESelectedAction.EValue = ESelectedKey;
                    ESelectedAction.ERepeat = Repeat;
                    // The random option is stored as AddMp3Action writes it.
                    ESelectedAction.Flag1 = IsRandomMp3Checked ? "RandomMp3List" : "KeyLoad";
                    ShowMp3View = false;
                    ShowNotesView = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
            }
            // Execute panel: ExecuteCMD runs before the step is written. The step stores the
            // chosen command's SpknCmd text, and its delay comes from ECDelay rather than
            // HoldBetween.
            if (ShowExecuteCmdView)
            {
                if (ESelectedExecCmd is not null)
                {
                    ExecuteCMD();
                    ESelectedAction.EValue = ESelectedExecCmd.SpknCmd;
                    ESelectedAction.EType = Resources.ExecuteCmdLabel;
                    ESelectedAction.EHold = ECDelay;
                    ESelectedAction.ERepeat = Repeat;
                    ShowExecuteCmdView = false;
                    ShowNotesView = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowErrorMessage = false;
                    RefreshAfterActionEdit();
                }
                else
                {
                    ErrorMessage = Properties.Resources.NullValue;
                    ShowErrorMessage = true;
                }
            }
        }
        /// <summary>
        /// The MOUSEMOVE steps paired with the edited step by its KeyLock take the negated point,
        /// so the pointer comes back the way it went.
        /// </summary>
        private void SetPairedReturnMoves()
        {
            // Uses EMousePosX and EMousePosY as they are at the time of the call, so callers that
            // rescale afterwards pass the unscaled point. For example, 50,0 gives -50,0.
            int revAdjValX = EMousePosX * -1;
            int revAdjValY = EMousePosY * -1;
            var revAdjDragDest = string.Join(",", revAdjValX, revAdjValY);
            // Every MOUSEMOVE step in the command with an equal KeyLock string gets the same pair,
            // and null locks match each other. ESelectedCmd must be non-null.
            foreach (var pair in ESelectedCmd!.ActionList)
            {
                if (pair.KeyLock == ESelectedAction.KeyLock && pair.EType == "MOUSEMOVE") {
                    pair.EValue = revAdjDragDest;
                }
            }
        }
        /// <summary>
        /// Shared ending for mouse edits. It stores the type, hold, repeat and lock state, hides
        /// the mouse view, clears the button toggles and refreshes. A paired move keeps its
        /// pairing lock.
        /// </summary>
        private void FinishMouseEdit(bool keepPairingLock = false)
        {
            // EType is set from MouseType, so the step's type follows whatever the panel chose.
            ESelectedAction.EType = MouseType;
            ESelectedAction.EHold = HoldBetween;
            ESelectedAction.ERepeat = Repeat;
            // With keepPairingLock false, KeyLock becomes the KeyLockStatus text, "True" or
            // "False".
            if (!keepPairingLock) ESelectedAction.KeyLock = KeyLockStatus.ToString();
            ShowMouseView = false;
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowNotesView = true;
            // Clears all three click toggles so the next mouse edit starts with none selected. The
            // scroll toggles are not touched.
            LMouseToggle = false;
            RMouseToggle = false;
            MMouseToggle = false;
            ShowNotesView = true;
            ShowErrorMessage = false;
            RefreshAfterActionEdit();
        }
        /// <summary>
        /// Closes whichever panels are open without writing the step, resets each of those panels'
        /// inputs to defaults and reselects the current command in CmdView.
        /// </summary>
        private void CancelActionEdit()
        {
            // These four states are reset whichever panel was open, even if none was.
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowErrorMessage = false;
            if (ShowKeyView)
            {
                ShowKeyView = false;
                ESelectedKey = string.Empty;
                PressAndReleaseToggle = true;
                ClearKeyToggles();
                // Key defaults: holds of 5, no repeat, press-and-release on, no lock, and both
                // reset flags off.
                HoldBetween = 5;
                Repeat = 0;
                HoldBefore = 5;
                HoldAfter = 5;
                KeyLockStatus = false;
                ResetAllKeyMonitors = false;
                ResetAllCmdLocks = false;
            }
            if (ShowMouseView)
            {
                ShowMouseView = false;
                // Mouse defaults: press-and-release on, no button or lock, all recorded positions
                // zeroed, the record button shown and the stop button hidden.
                MPressAndReleaseToggle = true;
                LMouseToggle = false;
                RMouseToggle = false;
                MMouseToggle = false;
                KeyLockStatus = false;
                ESelectedKey = string.Empty;
                MouseButtonsEnabled = true;
                EMousePosX = 0;
                EMousePosY = 0;
                EStartPosX = 0;
                EStartPosY = 0;
                EEndPosX = 0;
                EEndPosY = 0;
                ShowMouseRecBtn = true;
                ShowMouseStopBtn = false;
            }
            if (ShowHoldView)
            {
                ShowHoldView = false;
                ESelectedKey = string.Empty;
            }
            if (ShowLoadAppView)
            {
                ShowLoadAppView = false;
                ESelectedKey = string.Empty;
            }
            if (ShowLoadWebsiteView)
            {
                ShowLoadWebsiteView = false;
                ESelectedKey = string.Empty;
            }
            if (ShowChangeToView)
            {
                // Clears the mode list and all four option checkboxes, so no option is left
                // chosen.
                Modes!.Clear();
                IsLoadLastActiveChecked = false;
                IsLoadLastMasterChecked = false;
                IsMasterCmdSetChecked = false;
                IsClearKeyMonitorsChecked = false;
                ShowChangeToView = false;
            }
            if (ShowCopyCmdToModeView)
            {
                InstalledPlugins!.Clear();
                ShowCopyCmdToModeView = false;
            }
            if (ShowLoadPluginView)
            {
                InstalledPlugins!.Clear();
                ShowLoadPluginView = false;
                ESelectedGamePlugin = null;
            }
            // The text and mp3 panels are only hidden; ESelectedKey and Repeat keep their values.
            if (ShowSendTextView)
            {
                ShowSendTextView = false;
            }
            if (ShowMp3View)
            {
                ShowMp3View = false;
            }
            if (ShowExecuteCmdView)
            {
                ShowExecuteCmdView = false;
                // Clears the chosen command so that no selection remains.
                ESelectedExecCmd = null;
            }
            if (ShowDuplicateModeView)
            {
                ESelectedModeName = string.Empty;
                ShowDuplicateModeView = false;
            }
            ShowNotesView = true;
            HelpContent = string.Format(Properties.Resources.SelvedorInAppHelpContent);
            // CmdBeingEdited is set back to the selected command. CmdView's current item is then
            // moved to the first item and after that to this command.
            CmdBeingEdited = ESelectedCmd;
            CmdView.MoveCurrentToFirst();
            CmdView.MoveCurrentTo(CmdBeingEdited);
        }
        /// <summary>
        /// Appends a copy of the selected step to the selected command and makes the copy the
        /// selected step. If IsWGILocked is set, only the help text changes.
        /// </summary>
        private void AdvancedOptions() {
            if (IsWGILocked)
            {
                HelpContent = Properties.Resources.LockedHelpContent;
                return;
            }
            // Copies of key and mouse command steps take KeyLock from the current KeyLockStatus,
            // not from the original step, and carry no Flag1 or Flag2.
            if (ESelectedAction.EType == Resources.KeyCommandLabel)
            {
                var newAction = new EAction
                {
                    EType = ESelectedAction.EType,
                    EValue = ESelectedAction.EValue,
                    EHold = ESelectedAction.EHold,
                    ERepeat = ESelectedAction.ERepeat,
                    KeyLock = KeyLockStatus.ToString()
                };
                // The copy is added and then selected, so later edits change the copy and the
                // original stays as it was.
                ESelectedCmd!.ActionList.Add(newAction);
                ESelectedAction = newAction;
                RefreshAfterActionEdit();
            }
            else if (ESelectedAction.EType == Resources.MouseCmdLabel)
            {
                var newAction = new EAction
                {
                    EType = ESelectedAction.EType,
                    EValue = ESelectedAction.EValue,
                    EHold = ESelectedAction.EHold,
                    ERepeat = ESelectedAction.ERepeat,
                    KeyLock = KeyLockStatus.ToString()
                };
                ESelectedCmd!.ActionList.Add(newAction);
                ESelectedAction = newAction;
                RefreshAfterActionEdit();
            }
            else
            {
                // Other step types copy without a KeyLock value, keeping their flags (the mp3
                // choice, a move's scales).
                var newAction = new EAction
                {
                    EType = ESelectedAction.EType,
                    EValue = ESelectedAction.EValue,
                    EHold = ESelectedAction.EHold,
                    ERepeat = ESelectedAction.ERepeat,
                    Flag1 = ESelectedAction.Flag1,
                    Flag2 = ESelectedAction.Flag2
                };
                ESelectedCmd!.ActionList.Add(newAction);
                ESelectedAction = newAction;
                RefreshAfterActionEdit();
            }
        }
    }
}
