/*
 * Two async handlers for the designer's view model: one pairs the selected command with a chosen
 * opposite command and their sound files, the other writes the command directory to a zip file at
 * a path the user picks. Both check their input first and report problems through ErrorMessage and
 * ShowErrorMessage. After that, both set the same view flags (unlocked, add mode, notes view)
 * before handing off to a refresh or follow-up helper.
 */
using a;


using PluginDesigner.Models;

using SimpleWPF.ViewModels;

using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// The three selections are checked in order and the method returns at the first one
        /// missing, so only one message is shown at a time.
        /// </summary>
        private async Task SaveReverseCommandAsync()
        {
            if (ESelectedRevCmd is null)
            {
                ErrorMessage = bn.쩃쨠();
                ShowErrorMessage = true;
                return;
            }
            if (string.IsNullOrWhiteSpace(ESelectedPrimaryMp3))
            {
                ErrorMessage = bn.쩃짒();
                ShowErrorMessage = true;
                return;
            }
            if (string.IsNullOrWhiteSpace(ESelectedOppositeMp3))
            {
                ErrorMessage = bn.쩃쩅();
                ShowErrorMessage = true;
                return;
            }
            // When the chosen opposite is already paired the pairing is refused; the error stays
            // visible for four seconds and then hides itself.
            if (IsRevCmdPaired())
            {
                ErrorMessage = string.Format(ESelectedRevCmd.SpknCmd + bn.짻짊());
                ShowErrorMessage = true;
                HelpContent = string.Format(bn.짻짿());
                await Task.Delay(4_000);
                ShowErrorMessage = false;
                return;
            }
            else
            {
                HelpContent = string.Format(bn.짻쩂());
                ShowErrorMessage = false;
                ShowRevCmdView = false;
            }
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowNotesView = true;
            // Pairing runs both ways: the selected command gets the opposite's name and the
            // primary sound. Every entry whose spoken command matches the opposite gets the
            // selected command's name and the opposite sound, and is flagged as an opposite.
            ESelectedCmd.RevCmd = ESelectedRevCmd.SpknCmd;
            ESelectedCmd.HasRevCmd = true;
            ESelectedCmd.RevMp3 = ESelectedPrimaryMp3;
            foreach (ECommand e in ECommands)
            {
                if (e.SpknCmd == ESelectedRevCmd.SpknCmd)
                {
                    e.HasRevCmd = true;
                    e.IsOppositeCmd = true;
                    e.RevCmd = ESelectedCmd.SpknCmd;
                    e.RevMp3 = ESelectedOppositeMp3;
                }
            }
            await Task.Delay(200);
            CmdBeingEdited = ESelectedCmd;
            RefreshAfterActionEdit();
        }

        private async Task ExportCommandSetAsync()
        {
            // A null or empty path means the dialog was cancelled, so the method returns with
            // nothing changed.
            string exportPath = _dialogService.ExportDialog(ModeBeingEdited.ModeName + bn.짡쨰());
            if (string.IsNullOrEmpty(exportPath))
                return;
            ImportExportPath = exportPath;
            string tmpDir = Strings.CMD_DIRECTORY_LOCATION;
            // An existing file is never overwritten; the message shows for four seconds.
            if (File.Exists(ImportExportPath))
            {
                ShowErrorMessage = true;
                ErrorMessage = bn.짻짚();
                await Task.Delay(4_000);
                ShowErrorMessage = false;
                return; // file exists
            }
            try
            {
                // The directory's entries go to the archive root, stored uncompressed. An
                // IOException is only reported, so the view is still reset and AddSetExport still
                // runs.
                ZipFile.CreateFromDirectory(tmpDir, ImportExportPath, CompressionLevel.NoCompression, false);
            }
            catch (IOException e)
            {
                Globals.Errors.IOError(e.Message, ImportExportPath);
            }
            ShowExportCmdSetView = false;
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowNotesView = true;
            ShowErrorMessage = false;
            ShowNewActionHeader = true;
            ShowCmdSetOptionBtn = true;
            ShowCmdSetOpts = false;
            AddSetExport();
        }
    }
}
