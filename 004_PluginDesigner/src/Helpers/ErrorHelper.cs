/*
 * Shows the program's error and warning dialogs. Each public method builds an
 * ErrorDialogViewModel, AlertDialogViewModel or DeviceDisconnectViewModel from fixed strings plus
 * any caller text. It opens that model through the single dialog service the constructor creates,
 * then compares the text of the returned result. Most result branches are empty, so those dialogs
 * only inform. A Contact result leads to GotoSupportSite, and Yes in AlertError ends the
 * application.
 */
using PluginDesigner.Dialogs.Alert;
using PluginDesigner.Dialogs.DeviceDisconnect;
using PluginDesigner.Dialogs.Error;
using PluginDesigner.Services;
using SimpleWPF.Dialog;
using System;
using System.Diagnostics;
using System.Windows;

namespace PluginDesigner.Helpers
{
    public class ErrorHelper
    {
        /// <summary>
        /// Public and set once in the constructor. Every dialog method opens through it, so
        /// replacing it redirects all of them.
        /// </summary>
        public IDialogService _dialogService;
        /// <summary>
        /// Each ErrorHelper builds its own DialogWindow and wraps it in a new DialogService.
        /// </summary>
        public ErrorHelper() 
        {
            var dialogWindow = new DialogWindow();
            _dialogService = new DialogService(dialogWindow);
        }
        public void AlreadyLoadedError(string title, string message, string solution)
        {                                    
            ErrorDialogViewModel dialog = new ErrorDialogViewModel(title, message, solution);
            var result = _dialogService.OpenDialog<DialogResults>(dialog);
            // Results are matched by their ToString text, so renaming a DialogResults member would
            // stop the matching branch from being taken, with no compile error. Both branches here
            // are empty.
            if (result.ToString()               == "OK") { }
            if (result.ToString()               == "No") { }
        }

        public void AlertError()
        {
            AlertDialogViewModel dialog = new AlertDialogViewModel("UnsavedDoc", "SaveQuestion");
            var result = _dialogService.OpenDialog<DialogResults>(dialog);
            if (result.ToString()               == "No") { }
            // Only Yes acts here: it shuts the application down, and nothing is saved in
            // this method.
            if (result.ToString()               == "Yes") { App.Current.Shutdown(); }
        }

        public void PluginLoadError(string daPath)
        {
            // The fixed text and the path are joined with two CRLF pairs, so the dialog shows the
            // path after a blank line.
            string daFileLocation           = string.Join("\r\n\r\n", new string[] { "FileNotLoaded", daPath });
            ErrorDialogViewModel dialog     = new ErrorDialogViewModel("Problem", daFileLocation, "PluginFileError");
            var result                      = _dialogService.OpenDialog<DialogResults>(dialog);
            if (result.ToString()           == "OK") { }
            // Contact is the one choice that acts: it opens the support page.
            if (result.ToString()           == "Contact") {GotoSupportSite(); }
        }

        public void IOError(string daMessage, string daPath)
        {
            string daFileLocation           = string.Join("\r\n\r\n", new string[] { "FileNotLoaded", daPath });
            // IOError and AccessError build the same dialog, with the "IOError" title and the same
            // path text; only their names differ.
            ErrorDialogViewModel dialog     = new ErrorDialogViewModel("IOError", daFileLocation, daMessage);
            var result                      = _dialogService.OpenDialog<DialogResults>(dialog);
            if (result.ToString()           == "OK") { }
            if (result.ToString()           == "Contact") { GotoSupportSite(); }
        }

        public void GeneralError(string daMessage, string daRef)
        {
            // Joining a one-element array adds no separator, so daRefString is just daRef. The
            // reference becomes the dialog's message text, and daMessage fills the third slot.
            string daRefString              = string.Join("\r\n\r\n", new string[] {daRef});
            ErrorDialogViewModel dialog     = new ErrorDialogViewModel("GeneralError", daRefString, daMessage);
            var result                      = _dialogService.OpenDialog<DialogResults>(dialog);
            if (result.ToString()           == "OK") { }
            if (result.ToString()           == "Contact") { GotoSupportSite(); }
        }

        public void AccessError(string daMessage, string daPath)
        {
            string daFileLocation           = string.Join("\r\n\r\n", new string[] { "FileNotLoaded", daPath });
            ErrorDialogViewModel dialog     = new ErrorDialogViewModel("IOError", daFileLocation, daMessage);
            var result                      = _dialogService.OpenDialog<DialogResults>(dialog);
            if (result.ToString()           == "OK") { }
            if (result.ToString()           == "Contact") { GotoSupportSite(); }
        }

        public void SetVolumeError()
        {
            // Uses DeviceDisconnectViewModel rather than the error dialog, and neither OK nor No
            // leads to any action.
            DeviceDisconnectViewModel dialog    = new DeviceDisconnectViewModel("DoneWithSetVolumeTitle", "DoneWithSetVolumeMessage", "DoneWithSetVolumeSolution");
            var result                          = _dialogService.OpenDialog<DialogResults>(dialog);
            if (result.ToString()               == "OK") { }
            if (result.ToString()               == "No") { }
        }

        public void NoControllerOnRefreshError()
        {
            DeviceDisconnectViewModel dialog    = new DeviceDisconnectViewModel("NoControllerTitle", "NoControllerMessage", "NoControllerSolution");
            var result                          = _dialogService.OpenDialog<DialogResults>(dialog);
            if (result.ToString()               == "OK") { }
            if (result.ToString()               == "No") { }
        }

        public void NoControllerOnRecordError()
        {
            // Shows the same dialog with the same strings as NoControllerOnRefreshError.
            DeviceDisconnectViewModel dialog    = new DeviceDisconnectViewModel("NoControllerTitle", "NoControllerMessage", "NoControllerSolution");
            var result                          = _dialogService.OpenDialog<DialogResults>(dialog);
            if (result.ToString()               == "No") { }
            if (result.ToString()               == "OK") { }
        }

        public void UpdateFailedError()
        {
            // Takes no caller text; only the fixed strings are shown, and Contact leads to the
            // support page.
            ErrorDialogViewModel dialog = new ErrorDialogViewModel("ProblemUpdatingTitle", "ProblemUpdatingMessage", "TryAgain");
            var result                  = _dialogService.OpenDialog<DialogResults>(dialog);
            if (result.ToString()       == "OK") { }
            if (result.ToString()       == "Contact") { GotoSupportSite(); }
        }

        public void CantFindMp3Error(string daValue)
        {
            // Same layout as PluginLoadError: the fixed text, a blank line, then daValue.
            string daFileLocation           = string.Join("\r\n\r\n", new string[] {"CantFindMp3Message", daValue});
            ErrorDialogViewModel dialog     = new ErrorDialogViewModel("Mp3PlaybackErrorTitle", daFileLocation , "FileNotFoundTitle");
            var result                      = _dialogService.OpenDialog<DialogResults>(dialog);
            if (result.ToString()           == "OK") { }
            if (result.ToString()           == "Contact") { GotoSupportSite(); }
        }

        public void Mp3PlaybackError()
        {
            ErrorDialogViewModel dialog = new ErrorDialogViewModel("Mp3PlaybackErrorTitle", "Mp3PlaybackErrorMessage", "Mp3PlaybackErrorSolution");
            var result                  = _dialogService.OpenDialog<DialogResults>(dialog);
            if (result.ToString()       == "OK") { }
            if (result.ToString()       == "Contact") { GotoSupportSite();}
        }

        /// <summary>
        /// Opens Global.DesignUrl through the shell. Because UseShellExecute is true, the address
        /// is handed to its default handler instead of being run as a program. ErrorDialog asks
        /// Windows to show its own message if the start fails.
        /// </summary>
        public void GotoSupportSite()
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = Global.DesignUrl;
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.Verb = "open";
                p.StartInfo.ErrorDialog = true;
                p.Start();
            }
            catch (Exception ex)
            {
                // Failures are shown in a GeneralError dialog. Its Contact choice calls back into
                // this method, so a repeated failure can chain dialogs.
                GeneralError(ex.Message, "open");
            }
        }
    }
}
