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
        /// The file-exists check returns early, so an existing archive is never overwritten.
        /// </summary>
        private async Task ExportCommandSetAsync()
        {
            string exportPath = _dialogService.ExportDialog(ModeBeingEdited.ModeName + bn.짡쨰());
            // An empty path means the dialog was cancelled, and nothing changes.
            if (string.IsNullOrEmpty(exportPath))
                return;
            ImportExportPath = exportPath;
            string tmpDir = Strings.CMD_DIRECTORY_LOCATION;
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
                // Entries are stored uncompressed, and tmpDir's own name is not included as a root
                // folder in the archive.
                ZipFile.CreateFromDirectory(tmpDir, ImportExportPath, CompressionLevel.NoCompression, false);
            }
            catch (IOException e)
            {
                // An IOException is reported, and the view state below is reset whether or not the
                // archive was written.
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
