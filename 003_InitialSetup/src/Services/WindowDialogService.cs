using Microsoft.Win32;

namespace InitialSetup.Services
{
    /// <summary>
    ///     Helper class to create various dialogs (to avoid dependency on the UI project)
    /// </summary>
    public class WindowDialogService
    {
        /// <summary>
        ///     Loads the MP3 dialog
        /// </summary>
        /// <returns></returns>
        public string LoadMp3Dialog()
        {
            // Starts in the certs folder; single selection, so only one path can come back.
            var dlg = new OpenFileDialog
            {
                InitialDirectory = Globals.ESharedMethods.CertsFolder,
                Title = a.i.섺솓(),
                DefaultExt = a.i.섺셅(),
                Multiselect = false,
                Filter = a.i.섺셦()
            };

            // Null means the user cancelled or closed the dialog; callers must check for it before
            // use.
            if (dlg.ShowDialog() == true) return dlg.FileName;
            return null;
        }
    }
}
