/*
 * Shows an open-file dialog limited to .mp3 files, starting in the DasCore mp3 folder, and returns
 * the chosen path, or null when the dialog is cancelled.
 */
using DalteviaUpdater.ECORE;
using Microsoft.Win32;

namespace DalteviaUpdater.Services
{
    public class WindowDialogService
    {
        public string LoadMp3Dialog(string filter)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = DasCore.daDalteviaMp3Dir;
            openFileDialog.Title = "Select an Mp3";
            openFileDialog.DefaultExt = ".mp3";
            openFileDialog.Filter = "Mp3's (*.mp3)|*.mp3";

            // ShowDialog returns a nullable bool. GetValueOrDefault turns null into false, so only
            // an OK confirmation returns a path.
            if (openFileDialog.ShowDialog().GetValueOrDefault())
            {
                return openFileDialog.FileName;
            }
            return null;

        }
    }
}
