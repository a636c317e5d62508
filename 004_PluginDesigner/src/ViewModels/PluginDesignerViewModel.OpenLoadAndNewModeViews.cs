/*
 * Handlers that move the plugin designer between its mode and command views. Each first checks its
 * guards: an active simple command edit, a locked WGI state, or the default plugin. When none
 * applies, the mode-changing handlers save GPDetails and ECommands through data.SaveXml before
 * flipping the view flags. Fixed delays keep the saving indicator or an error message on screen
 * for a set time before it is hidden.
 */
using PluginDesigner.Models;
using SimpleWPF.ViewModels;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        private async void ChangeMode()
        {
            // While a simple command edit is active, the new-action header is hidden for three
            // seconds so the error message can show in its place, then both are restored.
            if (IsSimCmdEditActive)
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = EnglishStatics.CANT_CHANGE_MODE;
                await Task.Delay(3000);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }
            else
            {
                // The default plugin cannot be edited, so only the help text changes and nothing
                // is saved.
                if (ModeBeingEdited.GPName == Properties.Resources.DefaultPluginName)
                {
                    HelpContent = EnglishStatics.CANT_EDIT_MODE_MESSAGE;
                }
                else
                {
                    CmdBeingEdited = ESelectedCmd;

                    ShowSavingIndicator = true;
                    data.SaveXml(GPDetails, ECommands);
                    // Resets the mode type choice to the first item. On an empty view, CurrentItem
                    // is null, so the selection becomes null.
                    ModeTypesView.MoveCurrentToFirst();
                    ESelectedModeTypeBtn = (ModeModel)ModeTypesView.CurrentItem;
                    ShowErrorMessage = false;
                    ShowChangeModeView = true;
                    ShowNotesView = false;
                    IsUnlocked = false;
                    // Keeps the saving indicator visible for about one second after the
                    // synchronous save.
                    await Task.Delay(1000);
                    ShowSavingIndicator = false;
                }
            }
        }

        /// <summary>
        /// Unlike ChangeMode, this also refuses while WGI is locked, and it opens the new-mode view
        /// in add state with the name cleared.
        /// </summary>
        private async void UpdateMode()
        {
            if (IsSimCmdEditActive)
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = EnglishStatics.CANT_CHANGE_MODE;
                await Task.Delay(3000);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }
            else if (IsWGILocked)
            {
                HelpContent = EnglishStatics.WGI_LOCKED_MESSAGE;
            }
            else
            {
                if (ModeBeingEdited.GPName == Properties.Resources.DefaultPluginName)
                {
                    HelpContent = EnglishStatics.CANT_EDIT_MODE_MESSAGE;
                }
                else
                {
                    HelpContent = EnglishStatics.UPDATING_MODE_NAME;
                    ShowSavingIndicator = true;

                    data.SaveXml(GPDetails, ECommands);

                    ShowNotesView = false;
                    EditModeActive = false;
                    AddModeActive = true;
                    IsUnlocked = false;
                    ShowNewModeView = true;
                    ESelectedModeName = string.Empty;
                    ShowErrorMessage = false;
                    ModeTypesView.MoveCurrentToFirst();
                    ESelectedNewModeType = (ModeModel)ModeTypesView.CurrentItem;
                    // The short pause lets the view flags take effect before GetModes reloads the
                    // modes of the edited plugin; with the later 800 ms wait, the indicator stays
                    // up for about one second plus the reload time.
                    await Task.Delay(200);

                    GetModes(ModeBeingEdited.GPName);
                    await Task.Delay(800);
                    ShowSavingIndicator = false;
                }
            }
        }

        private async void LoadSimpleCmd()
        {
            if (IsWGILocked)
            {
                HelpContent = EnglishStatics.WGI_LOCKED_MESSAGE;
            }
            // With no command selected there is nothing to reverse.
            else if (ESelectedCmd != null)
            {
                HelpContent = string.Format(EnglishStatics.ADD_SIMPLE_CMD_MESSAGE);
                PrimaryCmd = ESelectedCmd.SpknCmd;

                // RevCmdView is read right after this refresh, so the refresh must run after
                // PrimaryCmd is set.
                UpdateRevCmdView();

                // If there are no reverse commands, the view does not change and the error stays
                // visible for four seconds.
                if (RevCmdView.IsEmpty)
                {
                    ShowErrorMessage = true;
                    ErrorMessage = EnglishStatics.UNSUPPORTED_CMD;
                    HelpContent = string.Format(EnglishStatics.NO_OPPOSITES_MESSAGE);
                    await Task.Delay(4000);
                    ShowErrorMessage = false;
                }
                else
                {
                    ShowRevCmdView = true;
                    IsUnlocked = false;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = false;
                    // Clears the earlier picks so the reverse command view opens with nothing
                    // selected.
                    ESelectedOppositeMp3 = string.Empty;
                    ESelectedPrimaryMp3 = string.Empty;
                    ESelectedRevCmd = null;
                }
            }
        }

        private async void EnableEditor()
        {
            // Saves the current details and commands while the indicator is shown for 800 ms.
            ShowSavingIndicator = true;
            data.SaveXml(GPDetails, ECommands);
            await Task.Delay(800);
            ShowSavingIndicator = false;
            await Task.Delay(200);
        }
    }
}
