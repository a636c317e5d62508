using PluginDesigner.Models;
using SimpleWPF.ViewModels;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Async void so it can run as a command handler; exceptions thrown after an await are not
        /// returned to a caller.
        /// </summary>
        private async void ChangeMode()
        {
            // While a simple-command edit is open, the mode switch is refused and the error banner
            // replaces the new-action header for three seconds, after which the header comes back.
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
                // The mode named by MM0 cannot be edited, so the only effect is a help message.
                if (ModeBeingEdited.GPName == MM0)
                {
                    HelpContent = EnglishStatics.CANT_EDIT_MODE_MESSAGE;
                }
                else
                {
                    // Kept so the command can be reselected when the list view is rebuilt.
                    CmdBeingEdited = ESelectedCmd;

                    ShowSavingIndicator = true;
                    // Commands are written before the change-mode view opens, so the switch starts
                    // from saved data.
                    data.SaveXml(GPDetails, ECommands);
                    // The first entry in ModeTypesView becomes the default choice; CurrentItem is
                    // cast without a null check, so a view with no current item gives null.
                    ModeTypesView.MoveCurrentToFirst();
                    ESelectedModeTypeBtn = (ModeModel)ModeTypesView.CurrentItem;
                    ShowErrorMessage = false;
                    ShowChangeModeView = true;
                    ShowNotesView = false;
                    IsUnlocked = false;
                    // The saving indicator stays visible for at least one second even when the
                    // save finishes sooner.
                    await Task.Delay(1000);
                    ShowSavingIndicator = false;
                }
            }
        }

        private async void CloneModeCmd()
        {
            if (IsSimCmdEditActive)
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = EnglishStatics.CANT_CLONE_COMMAND_MESSAGE;

                await Task.Delay(3000);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }
            else if (ESelectedCmd != null)
            {
                if (CanUseExAdvCommands())
                {
                    // Set when any action of the selected command has the PF_D action type; those
                    // commands are not offered for cloning.
                    var flag = false;

                    foreach (var action in ESelectedCmd.ActionList)
                    {
                        if (action.EType == EnglishStatics.PF_D_ACTION_TYPE)
                        {
                            flag = true;
                        }
                    }

                    if (flag)
                    {
                        ShowNewActionHeader = false;
                        ShowErrorMessage = true;
                        ErrorMessage = EnglishStatics.UNSPPORTED_CMD;
                        // This message is shown for four seconds, longer than the three-second
                        // banners elsewhere.
                        await Task.Delay(4000);
                        ShowErrorMessage = false;
                        ShowNewActionHeader = true;
                    }
                    else
                    {
                        ShowNotesView = false;
                        EditModeActive = false;
                        AddModeActive = true;
                        IsUnlocked = false;
                        ESelectedAction = new ECommand.EAction();
                        // A short yield lets the UI apply the mode flags before the plugin list is
                        // filled.
                        await Task.Delay(5);

                        HelpContent = string.Format(EnglishStatics.ENTER_CMD_NAME_FOR_CLONING);
                        ShowLoadPluginView = true;

                        // Cleared before GetPluginData so the list is rebuilt rather than appended
                        // to.
                        InstalledPlugins.Clear();

                        GetPluginData();
                        ClonedFrom();
                        // Cleared after ClonedFrom so the user has to pick a target plugin.
                        ESelectedGamePlugin = null;
                    }
                }
                else
                {
                    ShowNewActionHeader = false;
                    ShowErrorMessage = true;
                    ErrorMessage = EnglishStatics.CANT_CLONE_COMMAND_MESSAGE;
                    // Unlike the path above, the editor stays unlocked when cloning is refused.
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    HelpContent = string.Format(EnglishStatics.ENTER_CMD_NAME_FOR_CLONING);
                    await Task.Delay(3000);
                    ShowErrorMessage = false;
                    ShowNewActionHeader = true;
                }
            }
        }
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
                if (ModeBeingEdited.GPName == MM0)
                {
                    HelpContent = EnglishStatics.CANT_EDIT_MODE_MESSAGE;
                }
                else
                {
                    HelpContent = EnglishStatics.UPDATING_MODE_NAME;
                    ShowSavingIndicator = true;

                    // Saved before the new-mode view opens, so a renamed mode starts from saved
                    // commands.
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
                    // Timing is 200 ms before GetModes and 800 ms after, one second of saving
                    // indicator in total.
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
            else
            {
                HelpContent = string.Format(EnglishStatics.ADD_SIMPLE_CMD_MESSAGE);
                // Throws when ESelectedCmd is null; this method does not check it.
                PrimaryCmd = ESelectedCmd.SpknCmd;

                UpdateRevCmdView();

                // An empty view means the command has no opposites, so the opposite view is not
                // opened.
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
                    ESelectedOppositeMp3 = string.Empty;
                    ESelectedPrimaryMp3 = string.Empty;
                    ESelectedRevCmd = null;
                }
            }
        }
        private async void EditExVa()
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
            else
            {
                // Set before the busy check, so it applies even when nothing is saved.
                MyUC.EnableDS3PnP = true;

                if (!IsEditorBusy())
                {
                    ShowSavingIndicator = true;

                    if (ESelectedCmd != null)
                    {
                        // The selected spoken command is stored as E3 in settings before the
                        // command data is saved.
                        Globals.Settings.E3 = ESelectedCmd.SpknCmd;
                        Globals.Settings.SaveESettings();
                        await Task.Delay(400);
                    }

                    data.SaveXml(GPDetails, ECommands);
                    await Task.Delay(400);
                    ShowSavingIndicator = false;
                    await Task.Delay(200);

                    // Runs only after the indicator is hidden and a further 200 ms has passed.
                    MyUC.DisableAutoMapConfig();
                }
            }
        }

        private async void ExecuteHelp()
        {
            IsCmdsFiltered = false;
            ShowFilterButton = true;
            ShowFilterReset = false;
            ShowCategoryView = false;
            ShowCmdList = true;

            ESelectedCat = null;

            // A one-millisecond yield lets the category view close before the command view is
            // refreshed.
            await Task.Delay(1);

            // With DeferRefresh the filter and sort are applied in a single refresh when the block
            // ends.
            using (CmdView.DeferRefresh())
            {
                // Items that are not ECommand always pass; commands pass only when EnableBtn is
                // not null.
                CmdView.Filter = item => !(item is ECommand cmd) || cmd.EnableBtn != null;
                // A sort description is added on every call, so repeated calls stack duplicate
                // sorts on EC1.
                CmdView.SortDescriptions.Add(
                    new SortDescription(EC1, ListSortDirection.Ascending));
                OnPropertyChanged(nameof(ESelectedCmd));
            }

            // Forcing selection update to ensure details pane is sync'd.
            if (ESelectedCmd != null)
            {
                // When the selection is the command being edited, the view goes to the first item
                // and then back to that command so the current-item change is raised again.
                if (ESelectedCmd.SpknCmd == CmdBeingEdited.SpknCmd)
                {
                    foreach (var cmd in ECommands)
                    {
                        if (cmd.SpknCmd == CmdBeingEdited.SpknCmd)
                        {
                            CmdView.MoveCurrentToFirst();
                            CmdView.MoveCurrentTo(CmdBeingEdited);
                        }
                    }
                }
                else
                {
                    // Captured before the moves, because moving the current item can change
                    // ESelectedCmd.
                    var selected = ESelectedCmd;

                    foreach (var cmd in ECommands)
                    {
                        if (cmd.SpknCmd == ESelectedCmd.SpknCmd)
                        {
                            CmdView.MoveCurrentToFirst();
                            CmdView.MoveCurrentTo(selected);
                        }
                    }
                }
            }
        }
        private async void EnableEditor()
        {
            ShowSavingIndicator = true;
            data.SaveXml(GPDetails, ECommands);
            // The indicator stays up for 800 ms, and the method then waits a further 200 ms.
            await Task.Delay(800);
            ShowSavingIndicator = false;
            await Task.Delay(200);
        }
    }
}
