/*
 * Holds the designer view model's bindable state. This includes the current selections (mode type,
 * mode, command, action, category, key), several ECommand slots for copying and editing, mouse
 * coordinates and timing values, and a long run of boolean Show flags that switch panels and
 * buttons on and off. Every property writes its backing field through OnPropertyChanged. A handful
 * of setters then change other state: choosing a mode type, category or action drives
 * ShowModeTypeModes, filtering or button visibility. The three first-load checkboxes uncheck one
 * another when one is checked, and choosing a mode unchecks the two load-last boxes.
 * ShowCmdSetOptionBtn, ShowKeyView and ShowNotesView copy their value onto a companion flag.
 */
#region USING DIRECTIVES


using System.Windows.Media;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SimpleWPF.ViewModels;
using static PluginDesigner.Models.ECommand;
using PluginDesigner.Models;
using PluginDesigner;
using static PluginDesigner.Models.ModeModel;
using System.Windows;
using System.Drawing;
using System.IO.Compression;
#endregion

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {

        #region FIELDS AND PROPERTIES
        /// <summary>
        /// Only a non-null selection does anything beyond storing. While FirstLoadofPluginDesigner
        /// is true, the first such selection just clears that flag and shows nothing, so the
        /// selection made as the designer first loads does not call ShowModeTypeModes. Every later
        /// non-null selection calls it with the button's ModeType. Setting null changes neither the
        /// flag nor the shown modes.
        /// </summary>
        public ModeModel ESelectedModeTypeBtn
        {
            get { return eSelectedModeTypeBtn; }
            set
            {
                // The checks below read the property rather than value, so they act on whatever
                // OnPropertyChanged has left in the backing field.
                OnPropertyChanged<ModeModel>(ref eSelectedModeTypeBtn, value, o => o.ESelectedModeTypeBtn);
                // The else pairs with the inner if, so ShowModeTypeModes runs only when
                // FirstLoadofPluginDesigner is already false. Example: with the flag true,
                // selecting a button once sets the flag false; selecting another button then shows
                // its modes.
                if (ESelectedModeTypeBtn != null)
                    if (FirstLoadofPluginDesigner == true)
                        FirstLoadofPluginDesigner = false;
                    else
                        ShowModeTypeModes(ESelectedModeTypeBtn.ModeType);
            }
        }

        public GPDetail ESelectedGamePlugin
        {
            get { return eSelectedGamePlugin; }
            set { OnPropertyChanged<GPDetail>(ref eSelectedGamePlugin, value, o => o.ESelectedGamePlugin); }
        }

        /// <summary>
        /// The three Da point values are held as text, apart from the integer
        /// EMousePosX/EStartPosX/EEndPosX values further down. Setting either form does not update
        /// the other.
        /// </summary>
        public string DaMousePoint
        {
            get { return daMousePoint; }
            set { OnPropertyChanged<string>(ref daMousePoint, value, o => o.DaMousePoint); }
        }

        public string DaStartPoint
        {
            get { return daStartPoint; }
            set { OnPropertyChanged<string>(ref daStartPoint, value, o => o.DaStartPoint); }
        }

        public string DaEndPoint
        {
            get { return daEndPoint; }
            set { OnPropertyChanged<string>(ref daEndPoint, value, o => o.DaEndPoint); }
        }

        public bool SaveDuplicateXM
        {
            get { return saveDuplicateXM; }
            set { OnPropertyChanged<bool>(ref saveDuplicateXM, value, o => o.SaveDuplicateXM); }
        }

        public string OrignialPluginIconPath
        {
            get { return orignialPluginIconPath; }
            set { OnPropertyChanged<string>(ref orignialPluginIconPath, value, o => o.OrignialPluginIconPath); }
        }

        /// <summary>
        /// The five copy slots from here to ESelectedCmdToCopy are independent. Each setter only
        /// stores, so filling one neither clears nor checks the others, and an old value stays
        /// until it is overwritten.
        /// </summary>
        public ECommand SimToCopy
        {
            get { return simToCopy; }
            set { OnPropertyChanged<ECommand>(ref simToCopy, value, o => o.SimToCopy); }
        }

        public ECommand SubECToCopy
        {
            get { return subECToCopy; }
            set { OnPropertyChanged<ECommand>(ref subECToCopy, value, o => o.SubECToCopy); }
        }


        public ECommand SimECToCopy
        {
            get { return simECToCopy; }
            set { OnPropertyChanged<ECommand>(ref simECToCopy, value, o => o.SimECToCopy); }
        }

        public ECommand ECToCopy
        {
            get { return eCToCopy; }
            set { OnPropertyChanged<ECommand>(ref eCToCopy, value, o => o.ECToCopy); }
        }

        public ECommand ESelectedCmdToCopy
        {
            get { return eSelectedCmdToCopy; }
            set { OnPropertyChanged<ECommand>(ref eSelectedCmdToCopy, value, o => o.ESelectedCmdToCopy); }
        }

        public string PrimaryCmd
        {
            get { return primaryCmd; }
            set { OnPropertyChanged<string>(ref primaryCmd, value, o => o.PrimaryCmd); }
        }

        public string ENewPluginIcon
        {
            get { return eNewPluginIcon; }
            set { OnPropertyChanged<string>(ref eNewPluginIcon, value, o => o.ENewPluginIcon); }
        }

        /// <summary>
        /// Read and cleared by the ESelectedModeTypeBtn setter. Setting it true makes the next
        /// non-null mode-type selection skip ShowModeTypeModes exactly once.
        /// </summary>
        public bool FirstLoadofPluginDesigner
        {
            get { return firstLoadofPluginDesigner; }
            set { OnPropertyChanged<bool>(ref firstLoadofPluginDesigner, value, o => o.FirstLoadofPluginDesigner); }
        }

        public bool IsFirstLoadedSelected
        {
            get { return isFirstLoadedSelected; }
            set { OnPropertyChanged<bool>(ref isFirstLoadedSelected, value, o => o.IsFirstLoadedSelected); }
        }

        public bool ModeHasChanged
        {
            get { return modeHasChanged; }
            set { OnPropertyChanged<bool>(ref modeHasChanged, value, o => o.ModeHasChanged); }
        }

        public string ESelectedModeName
        {
            get { return eSelectedModeName; }
            set { OnPropertyChanged<string>(ref eSelectedModeName, value, o => o.ESelectedModeName); }
        }

        /// <summary>
        /// A non-null mode unchecks both load-last checkboxes, so a start-up option and an explicit
        /// mode are not both selected. While ShowCopyCmdToModeView is true, the early return leaves
        /// the checkboxes alone, because there the selection picks a copy target. Setting null, as
        /// the load-last setters do, changes nothing else, which keeps those setters from looping
        /// back through here.
        /// </summary>
        public GPDetail ESelectedMode
        {
            get { return eSelectedMode; }
            set
            {
                OnPropertyChanged<GPDetail>(ref eSelectedMode, value, o => o.ESelectedMode);
                if (ESelectedMode != null)
                {
                    // Each box unchecked below runs its own false branch. When ShowChangeToView is
                    // true, that branch writes "Click Save button to apply." into HelpContent.
                    if (ShowCopyCmdToModeView == true)
                        return;
                    else
                        IsLoadLastActiveChecked = false;
                    // This line follows the if/else rather than belonging to the else. It is still
                    // reached only when ShowCopyCmdToModeView is false, because the other branch
                    // has already returned.
                    IsLoadLastMasterChecked = false;
                }

            }
        }

        public ModeModel ESelectedNewModeType
        {
            get { return eSelectedNewModeType; }
            set { OnPropertyChanged<ModeModel>(ref eSelectedNewModeType, value, o => o.ESelectedNewModeType); }
        }

        public bool IsWGILocked
        {
            get { return isWGILocked; }
            set { OnPropertyChanged<bool>(ref isWGILocked, value, o => o.IsWGILocked); }
        }

        /// <summary>
        /// IsWGILocked is recomputed on every assignment. It is true only when the mode's EID
        /// equals "WGI" exactly (string == is case-sensitive). A null mode makes ?. yield null,
        /// which is not equal to "WGI", so assigning null always releases the lock.
        /// </summary>
        public GPDetail ModeBeingEdited
        {
            get { return modeBeingEdited; }
            set
            {
                OnPropertyChanged<GPDetail>(ref modeBeingEdited, value, o => o.ModeBeingEdited);
                if (ModeBeingEdited?.EID == "WGI")
                    IsWGILocked = true;
                else
                    IsWGILocked = false;
            }
        }

        /// <summary>
        /// Picking a command hides any error message. Clearing the selection to null leaves
        /// ShowErrorMessage as it was.
        /// </summary>
        public ECommand ESelectedExecCmd
        {
            get { return eSelectedExecCmd; }
            set { OnPropertyChanged<ECommand>(ref eSelectedExecCmd, value, o => o.ESelectedExecCmd); if (ESelectedExecCmd != null) ShowErrorMessage = false; }
        }

        /// <summary>
        /// The command, action and simultaneous-command "being edited" holders below only store
        /// their value. Setting one does not change the others or any Show flag.
        /// </summary>
        public ECommand CmdBeingDuplicated
        {
            get { return cmdBeingDuplicated; }
            set { OnPropertyChanged<ECommand>(ref cmdBeingDuplicated, value, o => o.CmdBeingDuplicated); }
        }

        public ECommand CmdBeingEdited
        {
            get { return cmdBeingEdited; }
            set { OnPropertyChanged<ECommand>(ref cmdBeingEdited, value, o => o.CmdBeingEdited); }
        }

        public EAction ActionBeingEdited
        {
            get { return actionBeingEdited; }
            set { OnPropertyChanged<EAction>(ref actionBeingEdited, value, o => o.ActionBeingEdited); }
        }

        public ECommand SimCmdBeingEdited
        {
            get { return simCmdBeingEdited; }
            set { OnPropertyChanged<ECommand>(ref simCmdBeingEdited, value, o => o.SimCmdBeingEdited); }
        }

        public Category NewCat
        {
            get { return newCat; }
            set { OnPropertyChanged<Category>(ref newCat, value, o => o.NewCat); }
        }

        /// <summary>
        /// A non-null category sets the help text, filters the command list by its CatName through
        /// FilterCmdListByCat, and then marks the list as filtered. Setting null stores the null
        /// only. It neither restores the full list nor clears IsCmdsFiltered.
        /// </summary>
        public Category ESelectedCat
        {
            get { return eSelectedCat; }
            set
            {
                OnPropertyChanged(ref eSelectedCat, value, o => o.ESelectedCat);
                if (ESelectedCat != null)
                {
                    HelpContent = $"Click on Command to edit plugin.";
                    FilterCmdListByCat(ESelectedCat.CatName);
                    // Set after the filter call, so the flag turns true only once
                    // FilterCmdListByCat has returned. If that call throws, IsCmdsFiltered keeps
                    // its previous value.
                    IsCmdsFiltered = true;
                }
            }
        }

        /// <summary>
        /// The ESelectedCat setter only ever sets this to true. None of the setters in this class
        /// set it back to false.
        /// </summary>
        public bool IsCmdsFiltered
        {
            get { return isCmdsFiltered; }
            set { OnPropertyChanged<bool>(ref isCmdsFiltered, value, o => o.IsCmdsFiltered); }
        }

        /// <summary>
        /// Recomputes the Duplicate and Edit button flags from the chosen action's EType and Flag1.
        /// A null action stores the null and leaves both flags as the previous action set them.
        /// </summary>
        public EAction ESelectedAction
        {
            get { return eSelectedAction; }
            set
            {
                OnPropertyChanged(ref eSelectedAction, value, o => o.ESelectedAction);
                if (ESelectedAction != null)
                {
                    // Duplicate is hidden for any of the fourteen ETypes listed, or whenever Flag1
                    // is "SC" whatever the EType. The comparisons are exact, case-sensitive string
                    // matches. Example: EType "WT" hides Duplicate. An action whose EType is not
                    // listed also hides it when its Flag1 is "SC".
                    if (ESelectedAction.EType == "PT" ||
                        ESelectedAction.EType == "WT" ||
                        ESelectedAction.EType == "HTO" ||
                        ESelectedAction.EType == "TP" ||
                        ESelectedAction.EType == "LA" ||
                        ESelectedAction.EType == "LW" ||
                        ESelectedAction.EType == "LP" ||
                        ESelectedAction.EType == "M" ||
                        ESelectedAction.Flag1 == "SC" ||
                        ESelectedAction.EType == "S" ||
                        ESelectedAction.EType == "DIH" ||
                        ESelectedAction.EType == "UIH" ||
                        ESelectedAction.EType == "DK" ||
                        ESelectedAction.EType == "MS" ||
                        ESelectedAction.EType == "AMS")
                        ShowDuplicateAction = false;
                    else
                        ShowDuplicateAction = true;

                    // M, AMS and S are also in the Duplicate list, so those three show neither
                    // button, while every other action shows Edit. Example: EType "WT" gives Edit
                    // shown and Duplicate hidden. EType "M" gives both hidden.
                    if (ESelectedAction.EType == "M" ||
                        ESelectedAction.EType == "AMS" ||
                        ESelectedAction.EType == "S")
                        ShowEditAction = false;
                    else
                        ShowEditAction = true;
                }

            }
        }

        public ECommand ESelectedRevCmd
        {
            get { return eSelectedRevCmd; }
            set { OnPropertyChanged(ref eSelectedRevCmd, value, o => o.ESelectedRevCmd); }
        }

        /// <summary>
        /// The two mp3 selections are plain strings. The setters accept null or empty values
        /// without any check.
        /// </summary>
        public string ESelectedOppositeMp3
        {
            get { return eSelectedOppositeMp3; }
            set { OnPropertyChanged<string>(ref eSelectedOppositeMp3, value, o => o.ESelectedOppositeMp3); }
        }

        public string ESelectedPrimaryMp3
        {
            get { return eSelectedPrimaryMp3; }
            set { OnPropertyChanged<string>(ref eSelectedPrimaryMp3, value, o => o.ESelectedPrimaryMp3); }
        }

        public ECommand ESelectedMainCmd
        {
            get { return eSelectedMainCmd; }
            set { OnPropertyChanged(ref eSelectedMainCmd, value, o => o.ESelectedMainCmd); }
        }

        /// <summary>
        /// Unlike ESelectedExecCmd, this hides the error message on every assignment, null and
        /// empty included.
        /// </summary>
        public string ESelectedKey
        {
            get { return eSelectedKey; }
            set { OnPropertyChanged<string>(ref eSelectedKey, value, o => o.ESelectedKey); ShowErrorMessage = false; }
        }

        /// <summary>
        /// The integer coordinate and size values below are stored exactly as given. They are not
        /// clamped to DaWidth/DaHeight, and negative values are accepted.
        /// </summary>
        public int EMousePosX
        {
            get { return eMousePosX; }
            set { OnPropertyChanged<int>(ref eMousePosX, value, o => o.EMousePosX); }
        }

        public int EMousePosY
        {
            get { return eMousePosY; }
            set { OnPropertyChanged<int>(ref eMousePosY, value, o => o.EMousePosY); }
        }

        public int EStartPosX
        {
            get { return eStartPosX; }
            set { OnPropertyChanged<int>(ref eStartPosX, value, o => o.EStartPosX); }
        }

        public int EStartPosY
        {
            get { return eStartPosY; }
            set { OnPropertyChanged<int>(ref eStartPosY, value, o => o.EStartPosY); }
        }

        public int EEndPosX
        {
            get { return eEndPosX; }
            set { OnPropertyChanged<int>(ref eEndPosX, value, o => o.EEndPosX); }
        }

        public int EEndPosY
        {
            get { return eEndPosY; }
            set { OnPropertyChanged<int>(ref eEndPosY, value, o => o.EEndPosY); }
        }

        public int DaHeight
        {
            get { return daHeight; }
            set { OnPropertyChanged<int>(ref daHeight, value, o => o.DaHeight); }
        }

        public int DaWidth
        {
            get { return daWidth; }
            set { OnPropertyChanged<int>(ref daWidth, value, o => o.DaWidth); }
        }

        /// <summary>
        /// The timing and count values accept any int, including zero and negatives, without
        /// clamping. Any range check happens wherever they are read.
        /// </summary>
        public int Hold
        {
            get { return hold; }
            set { OnPropertyChanged<int>(ref hold, value, o => o.Hold); }
        }

        public int HoldBetween
        {
            get { return holdBetween; }
            set { OnPropertyChanged<int>(ref holdBetween, value, o => o.HoldBetween); }
        }

        public int HoldBefore
        {
            get { return holdBefore; }
            set { OnPropertyChanged<int>(ref holdBefore, value, o => o.HoldBefore); }
        }

        public int HoldAfter
        {
            get { return holdAfter; }
            set { OnPropertyChanged<int>(ref holdAfter, value, o => o.HoldAfter); }
        }

        public int Repeat
        {
            get { return repeat; }
            set { OnPropertyChanged<int>(ref repeat, value, o => o.Repeat); }
        }

        /// <summary>
        /// Stored as given: sign and size are not limited here.
        /// </summary>
        public int ScrollAmount
        {
            get { return scrollAmount; }
            set { OnPropertyChanged<int>(ref scrollAmount, value, o => o.ScrollAmount); }
        }
        /// <summary>
        /// Most Show properties from here on are plain switches. Each setter stores the value and
        /// touches no other flag. The exceptions are ShowCmdSetOptionBtn, ShowKeyView and
        /// ShowNotesView, which also copy their value onto a companion flag.
        /// </summary>
        public bool ShowEditCmdView
        {
            get { return showEditCmdView; }
            set { OnPropertyChanged<bool>(ref showEditCmdView, value, o => o.ShowEditCmdView); }
        }
        public bool ShowControllerRefresh
        {
            get { return showControllerRefresh; }
            set { OnPropertyChanged<bool>(ref showControllerRefresh, value, o => o.ShowControllerRefresh); }
        }
        public bool ShowCBBBox
        {
            get { return showCBBBox; }
            set { OnPropertyChanged<bool>(ref showCBBBox, value, o => o.ShowCBBBox); }
        }
        public bool ShowMouseBackBtn
        {
            get { return showMouseBackBtn; }
            set { OnPropertyChanged<bool>(ref showMouseBackBtn, value, o => o.ShowMouseBackBtn); }
        }
        public bool ShowMouseTypes
        {
            get { return showMouseTypes; }
            set { OnPropertyChanged<bool>(ref showMouseTypes, value, o => o.ShowMouseTypes); }
        }
        public bool ShowKeyEditBtn
        {
            get { return showKeyEditBtn; }
            set { OnPropertyChanged<bool>(ref showKeyEditBtn, value, o => o.ShowKeyEditBtn); }
        }
        public bool ShowDuplicateCmdIcon
        {
            get { return showDuplicateCmdIcon; }
            set { OnPropertyChanged<bool>(ref showDuplicateCmdIcon, value, o => o.ShowDuplicateCmdIcon); }
        }
        public bool ShowDuplicateCmdView
        {
            get { return showDuplicateCmdView; }
            set { OnPropertyChanged<bool>(ref showDuplicateCmdView, value, o => o.ShowDuplicateCmdView); }
        }
        public bool ShowCopyCmdSuccessView
        {
            get { return showCopyCmdSuccessView; }
            set { OnPropertyChanged<bool>(ref showCopyCmdSuccessView, value, o => o.ShowCopyCmdSuccessView); }
        }
        public bool ShowDeletePlugin
        {
            get { return showDeletePlugin; }
            set { OnPropertyChanged<bool>(ref showDeletePlugin, value, o => o.ShowDeletePlugin); }
        }
        public bool ShowDeleteCmdSet
        {
            get { return showDeleteCmdSet; }
            set { OnPropertyChanged<bool>(ref showDeleteCmdSet, value, o => o.ShowDeleteCmdSet); }
        }
        public bool ShowSuccessMessage
        {
            get { return showSuccessMessage; }
            set { OnPropertyChanged<bool>(ref showSuccessMessage, value, o => o.ShowSuccessMessage); }
        }
        public bool ShowAbsMouseRecBtn
        {
            get { return showAbsMouseRecBtn; }
            set { OnPropertyChanged<bool>(ref showAbsMouseRecBtn, value, o => o.ShowAbsMouseRecBtn); }
        }
        public bool ShowFilterButton
        {
            get { return showFilterButton; }
            set { OnPropertyChanged<bool>(ref showFilterButton, value, o => o.ShowFilterButton); }
        }
        public bool ShowCmdList
        {
            get { return showCmdList; }
            set { OnPropertyChanged<bool>(ref showCmdList, value, o => o.ShowCmdList); }
        }
        public bool ShowCategoryView
        {
            get { return showCategoryView; }
            set { OnPropertyChanged<bool>(ref showCategoryView, value, o => o.ShowCategoryView); }
        }
        public bool ShowNewActionHeader
        {
            get { return showNewActionHeader; }
            set { OnPropertyChanged<bool>(ref showNewActionHeader, value, o => o.ShowNewActionHeader); }
        }
        /// <summary>
        /// Driven by ShowCmdSetOptionBtn, which overwrites it on each assignment of that flag.
        /// </summary>
        public bool ShowPluginName
        {
            get { return showPluginName; }
            set { OnPropertyChanged<bool>(ref showPluginName, value, o => o.ShowPluginName); }
        }
        public bool ShowTipMessage
        {
            get { return showTipMessage; }
            set { OnPropertyChanged<bool>(ref showTipMessage, value, o => o.ShowTipMessage); }
        }
        public bool ShowMouseAddBtn
        {
            get { return showMouseAddBtn; }
            set { OnPropertyChanged<bool>(ref showMouseAddBtn, value, o => o.ShowMouseAddBtn); }
        }
        public bool ShowMouseInstructions
        {
            get { return showMouseInstructions; }
            set { OnPropertyChanged<bool>(ref showMouseInstructions, value, o => o.ShowMouseInstructions); }
        }
        public bool ShowRepeat
        {
            get { return showRepeat; }
            set { OnPropertyChanged<bool>(ref showRepeat, value, o => o.ShowRepeat); }
        }
        /// <summary>
        /// ShowPluginName follows this flag on every assignment, so the plugin name appears
        /// together with the options button. The link runs one way only: a direct change to
        /// ShowPluginName stays until this flag is set again.
        /// </summary>
        public bool ShowCmdSetOptionBtn
        {
            get { return showCmdSetOptionBtn; }
            set
            {
                OnPropertyChanged<bool>(ref showCmdSetOptionBtn, value, o => o.ShowCmdSetOptionBtn);
                if (ShowCmdSetOptionBtn == true)
                    ShowPluginName = true;
                else
                    ShowPluginName = false;
            }
        }
        public bool ShowCmdSetOpts
        {
            get { return showCmdSetOpts; }
            set { OnPropertyChanged<bool>(ref showCmdSetOpts, value, o => o.ShowCmdSetOpts); }
        }
        public bool ShowMouseRepeat
        {
            get { return showMouseRepeat; }
            set { OnPropertyChanged<bool>(ref showMouseRepeat, value, o => o.ShowMouseRepeat); }
        }
        public bool ShowSaveButton
        {
            get { return showSaveButton; }
            set { OnPropertyChanged<bool>(ref showSaveButton, value, o => o.ShowSaveButton); }
        }
        public bool ShowScaleBtn
        {
            get { return showScaleBtn; }
            set { OnPropertyChanged<bool>(ref showScaleBtn, value, o => o.ShowScaleBtn); }
        }
        public bool ShowScaleAdjust
        {
            get { return showScaleAdjust; }
            set { OnPropertyChanged<bool>(ref showScaleAdjust, value, o => o.ShowScaleAdjust); }
        }
        public bool ShowScaleAdjustEnd
        {
            get { return showScaleAdjustEnd; }
            set { OnPropertyChanged<bool>(ref showScaleAdjustEnd, value, o => o.ShowScaleAdjustEnd); }
        }
        public bool ShowCopyToIcon
        {
            get { return showCopyToIcon; }
            set { OnPropertyChanged<bool>(ref showCopyToIcon, value, o => o.ShowCopyToIcon); }
        }
        public bool ShowMouseLock
        {
            get { return showMouseLock; }
            set { OnPropertyChanged<bool>(ref showMouseLock, value, o => o.ShowMouseLock); }
        }
        /// <summary>
        /// Recomputed by the ESelectedAction setter whenever a non-null action is chosen.
        /// </summary>
        public bool ShowEditAction
        {
            get { return showEditAction; }
            set { OnPropertyChanged<bool>(ref showEditAction, value, o => o.ShowEditAction); }
        }
        public bool ShowKeyLock
        {
            get { return showKeyLock; }
            set { OnPropertyChanged<bool>(ref showKeyLock, value, o => o.ShowKeyLock); }
        }
        public bool ShowActionButtons
        {
            get { return showActionButtons; }
            set { OnPropertyChanged<bool>(ref showActionButtons, value, o => o.ShowActionButtons); }
        }

        /// <summary>
        /// While true, choosing a mode in ESelectedMode leaves the load-last checkboxes as they
        /// are.
        /// </summary>
        public bool ShowCopyCmdToModeView
        {
            get { return showCopyCmdToModeView; }
            set { OnPropertyChanged<bool>(ref showCopyCmdToModeView, value, o => o.ShowCopyCmdToModeView); }
        }
        /// <summary>
        /// Recomputed by the ESelectedAction setter along with ShowEditAction. Both flags keep
        /// their previous values when the action is set to null.
        /// </summary>
        public bool ShowDuplicateAction
        {
            get { return showDuplicateAction; }
            set { OnPropertyChanged<bool>(ref showDuplicateAction, value, o => o.ShowDuplicateAction); }
        }
        /// <summary>
        /// Cleared as a side effect by ESelectedExecCmd (non-null values only) and ESelectedKey
        /// (any value).
        /// </summary>
        public bool ShowErrorMessage
        {
            get { return showErrorMessage; }
            set { OnPropertyChanged<bool>(ref showErrorMessage, value, o => o.ShowErrorMessage); }
        }
        public bool ShowKCEdit
        {
            get { return showKCEdit; }
            set { OnPropertyChanged<bool>(ref showKCEdit, value, o => o.ShowKCEdit); }
        }
        public bool ShowSavingIndicator
        {
            get { return showSavingIndicator; }
            set { OnPropertyChanged<bool>(ref showSavingIndicator, value, o => o.ShowSavingIndicator); }
        }
        /// <summary>
        /// Checking it unchecks the two load-last boxes, but unlike them it leaves ESelectedMode as
        /// it is. HelpContent is written last, so it replaces the text each unchecked box's false
        /// branch may have written. Unchecking it only updates the help text, and only while
        /// ShowChangeToView is true.
        /// </summary>
        public bool IsMasterCmdSetChecked
        {
            get { return isMasterCmdSetChecked; }

            set
            {
                OnPropertyChanged<bool>(ref isMasterCmdSetChecked, value, o => o.IsMasterCmdSetChecked);
                if (IsMasterCmdSetChecked == true)
                {
                    // Unchecking a sibling never cascades further. Each checkbox setter touches
                    // other flags only in its true branch; its false branch writes help text only.
                    IsLoadLastActiveChecked = false;
                    IsLoadLastMasterChecked = false;
                    HelpContent = $"Click Save to apply after clicking Change.";
                }
                else
                {
                    if (ShowChangeToView == true)
                        HelpContent = $"Click Save button to apply.";
                }
            }
        }
        /// <summary>
        /// Checking it clears ESelectedMode first. Because the ESelectedMode setter ignores null,
        /// that step has no further effect. The other two boxes are then unchecked. Example with
        /// ShowChangeToView true: unchecking IsMasterCmdSetChecked writes "Click Save button to
        /// apply.", and the final line replaces it with "Click Save to apply after clicking
        /// Change."
        /// </summary>
        public bool IsLoadLastMasterChecked
        {
            get { return isLoadLastMasterChecked; }

            set
            {
                OnPropertyChanged<bool>(ref isLoadLastMasterChecked, value, o => o.IsLoadLastMasterChecked);
                if (IsLoadLastMasterChecked == true)
                {
                    ESelectedMode = null;
                    IsLoadLastActiveChecked = false;
                    IsMasterCmdSetChecked = false;
                    HelpContent = $"Click Save to apply after clicking Change.";
                }
                else
                {
                    // Reached on uncheck, including when a sibling checkbox or ESelectedMode
                    // clears this one.
                    if (ShowChangeToView == true)
                        HelpContent = $"Click Save button to apply.";
                }
            }
        }
        /// <summary>
        /// Follows the same rules as IsLoadLastMasterChecked, with ESelectedMode cleared after the
        /// sibling boxes instead of before. That order makes no difference, because the mode setter
        /// does nothing more on null and each sibling's false branch touches help text only.
        /// </summary>
        public bool IsLoadLastActiveChecked
        {
            get { return isLoadLastActiveChecked; }

            set
            {
                OnPropertyChanged<bool>(ref isLoadLastActiveChecked, value, o => o.IsLoadLastActiveChecked);
                if (IsLoadLastActiveChecked == true)
                {
                    IsMasterCmdSetChecked = false;
                    IsLoadLastMasterChecked = false;
                    ESelectedMode = null;
                    // Written last on purpose, so this message wins over anything the unchecked
                    // siblings put into HelpContent.
                    HelpContent = $"Click Save to apply after clicking Change.";
                }
                else
                {
                    if (ShowChangeToView == true)
                        HelpContent = $"Click Save button to apply.";
                }
            }
        }

        public bool ShowDeleteModeView
        {
            get { return showDeleteModeView; }
            set { OnPropertyChanged<bool>(ref showDeleteModeView, value, o => o.ShowDeleteModeView); }
        }
        /// <summary>
        /// The record and stop button flags are independent. Nothing here keeps them from being
        /// shown or hidden together.
        /// </summary>
        public bool ShowMouseRecBtn
        {
            get { return showMouseRecBtn; }
            set { OnPropertyChanged<bool>(ref showMouseRecBtn, value, o => o.ShowMouseRecBtn); }
        }
        public bool ShowMouseStopBtn
        {
            get { return showMouseStopBtn; }
            set { OnPropertyChanged<bool>(ref showMouseStopBtn, value, o => o.ShowMouseStopBtn); }
        }
        public bool ShowChangeFirstLoaded
        {
            get { return showChangeFirstLoaded; }
            set { OnPropertyChanged<bool>(ref showChangeFirstLoaded, value, o => o.ShowChangeFirstLoaded); }
        }
        public bool ShowModeNameMainButtons
        {
            get { return showModeNameMainButtons; }
            set { OnPropertyChanged<bool>(ref showModeNameMainButtons, value, o => o.ShowModeNameMainButtons); }
        }
        public bool ShowDuplicateModeView
        {
            get { return showDuplicateModeView; }
            set { OnPropertyChanged<bool>(ref showDuplicateModeView, value, o => o.ShowDuplicateModeView); }
        }
        public bool ShowNewModeView
        {
            get { return showNewModeView; }
            set { OnPropertyChanged<bool>(ref showNewModeView, value, o => o.ShowNewModeView); }
        }
        public bool ShowChangeModeView
        {
            get { return showChangeModeView; }
            set { OnPropertyChanged<bool>(ref showChangeModeView, value, o => o.ShowChangeModeView); }
        }
        public bool ShowSimCmdIcon
        {
            get { return showSimCmdIcon; }
            set { OnPropertyChanged<bool>(ref showSimCmdIcon, value, o => o.ShowSimCmdIcon); }
        }

        public bool ShowRevCmdView
        {
            get { return showRevCmdView; }
            set { OnPropertyChanged<bool>(ref showRevCmdView, value, o => o.ShowRevCmdView); }
        }
        public bool ShowScrollBox
        {
            get { return showScrollBox; }
            set { OnPropertyChanged<bool>(ref showScrollBox, value, o => o.ShowScrollBox); }
        }
        public bool ShowKeyComboBtns
        {
            get { return showKeyComboBtns; }
            set { OnPropertyChanged<bool>(ref showKeyComboBtns, value, o => o.ShowKeyComboBtns); }
        }
        public bool ShowDelayBox
        {
            get { return showDelayBox; }
            set { OnPropertyChanged<bool>(ref showDelayBox, value, o => o.ShowDelayBox); }
        }
        public bool ShowMouseBtns
        {
            get { return showMouseBtns; }
            set { OnPropertyChanged<bool>(ref showMouseBtns, value, o => o.ShowMouseBtns); }
        }
        public bool ShowMouseMoveBox
        {
            get { return showMouseMoveBox; }
            set { OnPropertyChanged<bool>(ref showMouseMoveBox, value, o => o.ShowMouseMoveBox); }
        }
        public bool ShowMouseRecBox
        {
            get { return showMouseRecBox; }
            set { OnPropertyChanged<bool>(ref showMouseRecBox, value, o => o.ShowMouseRecBox); }
        }
        /// <summary>
        /// Stored separately, so both notes flags can be true or false at the same time.
        /// </summary>
        public bool NotesEditMode
        {
            get { return notesEditMode; }
            set { OnPropertyChanged<bool>(ref notesEditMode, value, o => o.NotesEditMode); }
        }
        public bool NotesSaveMode
        {
            get { return notesSaveMode; }
            set { OnPropertyChanged<bool>(ref notesSaveMode, value, o => o.NotesSaveMode); }
        }
        public bool ShowEditModeNameView
        {
            get { return showEditModeNameView; }
            set { OnPropertyChanged<bool>(ref showEditModeNameView, value, o => o.ShowEditModeNameView); }
        }
        public bool ShowFilterReset
        {
            get { return showFilterReset; }
            set { OnPropertyChanged<bool>(ref showFilterReset, value, o => o.ShowFilterReset); }
        }
        public bool IsUnlocked
        {
            get { return isUnlocked; }
            set { OnPropertyChanged<bool>(ref isUnlocked, value, o => o.IsUnlocked); }
        }
        public bool ShowCmdStuff
        {
            get { return showCmdStuff; }
            set { OnPropertyChanged<bool>(ref showCmdStuff, value, o => o.ShowCmdStuff); }
        }
        public bool ShowRevCmdIcon
        {
            get { return showRevCmdIcon; }
            set { OnPropertyChanged<bool>(ref showRevCmdIcon, value, o => o.ShowRevCmdIcon); }
        }
        public bool ShowSimCmdStuff
        {
            get { return showSimCmdStuff; }
            set { OnPropertyChanged<bool>(ref showSimCmdStuff, value, o => o.ShowSimCmdStuff); }
        }
        public bool ShowSimCmds
        {
            get { return showSimCmds; }
            set { OnPropertyChanged<bool>(ref showSimCmds, value, o => o.ShowSimCmds); }
        }
        /// <summary>
        /// EditModeActive and AddModeActive are plain flags. These setters do not stop both from
        /// being true at once.
        /// </summary>
        public bool EditModeActive
        {
            get { return editModeActive; }
            set { OnPropertyChanged<bool>(ref editModeActive, value, o => o.EditModeActive); }
        }
        public bool AddModeActive
        {
            get { return addModeActive; }
            set { OnPropertyChanged<bool>(ref addModeActive, value, o => o.AddModeActive); }
        }
        public bool ShowAddCmdView
        {
            get { return showAddCmdView; }
            set { OnPropertyChanged<bool>(ref showAddCmdView, value, o => o.ShowAddCmdView); }
        }
        public bool ShowAddSimCmdView
        {
            get { return showAddSimCmdView; }
            set { OnPropertyChanged<bool>(ref showAddSimCmdView, value, o => o.ShowAddSimCmdView); }
        }
        /// <summary>
        /// IsEditKeyActive follows this flag on each assignment. Opening the key view marks key
        /// editing active, and closing it ends that. IsEditKeyActive can still be changed on its
        /// own between assignments.
        /// </summary>
        public bool ShowKeyView
        {
            get { return showKeyView; }
            set
            {
                OnPropertyChanged<bool>(ref showKeyView, value, o => o.ShowKeyView);
                if (ShowKeyView == true)
                    IsEditKeyActive = true;
                else
                    IsEditKeyActive = false;
            }
        }
        public bool ShowMouseView
        {
            get { return showMouseView; }
            set { OnPropertyChanged<bool>(ref showMouseView, value, o => o.ShowMouseView); }
        }
        public bool ShowHoldView
        {
            get { return showHoldView; }
            set { OnPropertyChanged<bool>(ref showHoldView, value, o => o.ShowHoldView); }
        }
        public bool ShowLoadAppView
        {
            get { return showLoadAppView; }
            set { OnPropertyChanged<bool>(ref showLoadAppView, value, o => o.ShowLoadAppView); }
        }
        public bool ShowLoadWebsiteView
        {
            get { return showLoadWebsiteView; }
            set { OnPropertyChanged<bool>(ref showLoadWebsiteView, value, o => o.ShowLoadWebsiteView); }
        }
        /// <summary>
        /// Read by the three checkbox setters above. Only while this is true does unchecking a box
        /// write "Click Save button to apply." into HelpContent.
        /// </summary>
        public bool ShowChangeToView
        {
            get { return showChangeToView; }
            set { OnPropertyChanged<bool>(ref showChangeToView, value, o => o.ShowChangeToView); }
        }
        public bool ShowSendTextView
        {
            get { return showSendTextView; }
            set { OnPropertyChanged<bool>(ref showSendTextView, value, o => o.ShowSendTextView); }
        }
        public bool ShowMp3View
        {
            get { return showMp3View; }
            set { OnPropertyChanged<bool>(ref showMp3View, value, o => o.ShowMp3View); }
        }
        /// <summary>
        /// ShowNewActionHeader is tied to this flag: true whenever the notes view is shown and
        /// false when it is hidden. A value set into ShowNewActionHeader elsewhere is overwritten
        /// the next time this flag is assigned.
        /// </summary>
        public bool ShowNotesView
        {
            get { return showNotesView; }
            set
            {
                OnPropertyChanged<bool>(ref showNotesView, value, o => o.ShowNotesView);
                if (ShowNotesView == true)
                    ShowNewActionHeader = true;
                else
                    ShowNewActionHeader = false;
            }
        }
        public bool ShowExecuteCmdView
        {
            get { return showExecuteCmdView; }
            set { OnPropertyChanged<bool>(ref showExecuteCmdView, value, o => o.ShowExecuteCmdView); }
        }
        public bool ShowLoadPluginView
        {
            get { return showLoadPluginView; }
            set { OnPropertyChanged<bool>(ref showLoadPluginView, value, o => o.ShowLoadPluginView); }
        }

        /// <summary>
        /// Brush is fully qualified here and on the next line because both System.Windows.Media and
        /// System.Drawing are imported and both declare a Brush type. A bare Brush would be an
        /// ambiguous reference and would not compile.
        /// </summary>
        public System.Windows.Media.Brush PNRBackground { get => pNRBackground; set => OnPropertyChanged<System.Windows.Media.Brush>(ref pNRBackground, value, o => o.PNRBackground); }
        public System.Windows.Media.Brush PNHBackground { get => pNHBackground; set => OnPropertyChanged<System.Windows.Media.Brush>(ref pNHBackground, value, o => o.PNHBackground); }
        #endregion
    }
}
