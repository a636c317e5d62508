using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using PluginDesigner.Models;
using SimpleWPF.ViewModels;

namespace PluginDesigner.ViewModels
{
    /// <summary>
    /// The commands whose work had no method: the help page, the other programs, the load-plugin
    /// view, the copy of a command into another mode, and the cancels of the mode views.
    /// </summary>
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        private void OnLaunchDocs()
        {
            Process.Start(Global.DesignUrl);
        }

        private Task OnNavToDalteviaAsync(object e)
        {
            StartProgram("Daltevia Interface.exe");
            return Task.CompletedTask;
        }

        private Task OnOpenPluginManagerAsync(object e)
        {
            StartProgram("PluginManager.exe");
            return Task.CompletedTask;
        }

        private static void StartProgram(string fileName)
        {
            string path = Path.Combine(Globals.ProgramDirectory, fileName);
            if (File.Exists(path))
            {
                Process.Start(path);
            }
            else
            {
                Globals.Errors.IOError(Properties.Resources.KeyInputEmptyPath, path);
            }
        }

        /// <summary>
        /// Opens the load-plugin view for a new action of the selected command, listing the
        /// plugins as its edit does; AddLoadPluginAction adds the chosen one.
        /// </summary>
        private Task OnNewLoadPluginAsync(object e)
        {
            if (ESelectedCmd != null)
            {
                ShowNotesView = false;
                EditModeActive = false;
                AddModeActive = true;
                IsUnlocked = false;
                ESelectedAction = new ECommand.EAction();
                InstalledPlugins.Clear();
                ShowLoadPluginView = true;
                GetPluginData();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Writes the command that CopyCmdToModeAsync prepared into the mode chosen in the copy
        /// view, through the temp file that CopyToOtherCmdSet reads.
        /// </summary>
        private async Task OnCopyCmdToModeAsync(object e)
        {
            if (ESelectedMode == null || ESelectedCmdToCopy == null)
            {
                ErrorMessage = Properties.Resources.NoMode;
                ShowErrorMessage = true;
                return;
            }
            string target = Path.Combine(Globals.PluginsDirectory, ESelectedMode.GPName, ESelectedMode.ModeType, ESelectedMode.ModeName + Properties.Resources.ModeFileExtension);
            data.SaveTempXml(new List<ECommand> { ESelectedCmdToCopy }, Path.Combine(Utility.Paths.TempFolder(), Res.Strings.CopyCmdFile()));
            data.LoadCopyToXML(target);
            data.CopyToOtherCmdSet(target);
            ShowCopyCmdToModeView = false;
            ShowCopyCmdSuccessView = true;
            await Task.Delay(2000).ConfigureAwait(true);
            ShowCopyCmdSuccessView = false;
            ShowNotesView = true;
            IsUnlocked = true;
        }

        // The delete, duplicate and rename views of a mode close as the new-mode view does.
        private void OnCancelDeleteMode()
        {
            ShowDeleteModeView = false;
            IsDeletePluginChecked = false;
            CloseModeView();
        }

        private void OnCancelDuplicateMode()
        {
            ShowDuplicateModeView = false;
            CloseModeView();
        }

        private void OnCancelEditModeName()
        {
            ShowEditModeNameView = false;
            CloseModeView();
        }

        private void CloseModeView()
        {
            ShowCmdSetOptionBtn = true;
            ShowCmdSetOpts = false;
            ShowNotesView = true;
            IsUnlocked = true;
            ESelectedModeName = string.Empty;
            ShowErrorMessage = false;
        }
    }
}
