/*
 * Shows error and alert dialogs through one dialog service and acts on the button the user picks.
 * Each method builds a view model with its title and texts, waits for the dialog's result, and
 * compares the result's name with OK, Cancel or Contact. Contact usually opens the support site
 * through GotoSupportSite, and a few choices also end the app or change its audio settings.
 * GotoSupportSite reports its own launch failure through GeneralError, so these methods can call
 * into each other.
 */
using TorvoTra.Configuration;
using TorvoTra.Dialogs.Alert;
using TorvoTra.Dialogs.DeviceDisconnect;
using TorvoTra.Dialogs.Error;
using TorvoTra.Services;
using SimpleWPF.Dialog;
using System;
using System.Diagnostics;

namespace TorvoTra.Helpers
{
    public class ErrorHelper
    {
        /// <summary>
        /// Created once per helper with a new DialogWindow, and every method in this class opens
        /// its dialog through it.
        /// </summary>
        public IDialogService _dialogService;
        public ErrorHelper()
        {
            _dialogService = new DialogService(new DialogWindow());
        }

        /// <summary>
        /// Shows an error with the caller's title, message and solution, and returns whichever
        /// button is chosen.
        /// </summary>
        public void AlreadyLoadedError(string title, string message, string solution)
        {
            var dialogViewModel = new ErrorDialogViewModel(title, message, solution);
            // Results are compared by name as text, so a branch fires only when a DialogResults
            // member has exactly that name.
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
            }
            if (result.ToString() == "Cancel")
            {
            }
        }

        /// <summary>
        /// Cancel ends the app, and Contact opens the support site before forcing the app to end; any
        /// other result just returns.
        /// </summary>
        public void NoEnglishError(string title, string message, string solution)
        {
            var dialogViewModel = new NoSpeechDialogViewModel(title, message, solution);
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "Cancel")
            {
                // end life
                Application.current.AppEndLife();
            }
            if (result.ToString() == "Contact")
            {
                // end life
                GotoSupportSite();
                // This runs only after GotoSupportSite returns, so the launch is tried first; if
                // the launch fails, the GeneralError dialog is shown and closed before the app is
                // ended.
                Application.current.AllForcedToEndLife();
            }
        }

        /// <summary>
        /// Behaves like AlreadyLoadedError: it shows the caller's texts and takes no action on any
        /// result.
        /// </summary>
        public void CmdActionsNotSupportedError(string title, string message, string solution)
        {
            var dialogViewModel = new ErrorDialogViewModel(title, message, solution);
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
            }
            if (result.ToString() == "Cancel")
            {
            }
        }

        /// <summary>
        /// Shows a title and a warning; the result is read, but nothing depends on it.
        /// </summary>
        public void AlertError(string daTitle, string daWarning)
        {
            var dialogViewModel = new AlertDialogViewModel(daTitle, daWarning);
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);

        }
        /// <summary>
        /// OK switches to trial mode and Contact opens the support site, and both then force the app
        /// to end, so the caller never continues after either choice.
        /// </summary>
        public void LicenseRegError(string daPath)
        {
            // The fixed line and the path are joined with the platform newline, so the solution
            // text reads the sentence and then the path on its own line.
            string fullMessage = string.Join(Environment.NewLine, new[] { "There is a license mismatch. Please verify that there are not multiple license files.", daPath });
            var dialogViewModel = new ErrorDialogViewModel("License Registration Error", "The license is valid but it cannot be registered.", fullMessage);
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
                // set as trial
                Application.current._isTrialMode = true;
                Application.current.AllForcedToEndLife();
            }
            if (result.ToString() == "Contact")
            {
                // goto support site
                GotoSupportSite();
                Application.current.AllForcedToEndLife();
            }
        }

        /// <summary>
        /// Contact opens the support site, and neither choice ends the app.
        /// </summary>
        public void WebsiteError(string daPath)
        {
            string fullMessage = $"We are sorry but we are detailing the error.";
            var dialogViewModel = new ErrorDialogViewModel("Check your website and try again.", "The website is either not found or cannot be loaded..", fullMessage);
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
            }
            if (result.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }

        public void PluginLoadError(string daPath)
        {
            // Going by the parameter order used in AlreadyLoadedError (title, message, solution),
            // the joined path text is the message here and the fixed hint is the solution.
            string fullMessage = string.Join(Environment.NewLine, new[] { "Please check your plugin and try again.", daPath });
            var dialogViewModel = new ErrorDialogViewModel("There is a problem loading your plugin.", fullMessage, "Check if there is a reference or a syntax mismatch.");
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
            }
            if (result.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }
        public void IOError(string daMessage, string daPath)
        {
            string fullMessage = string.Join(Environment.NewLine, new[] { "Please check your file", daPath });
            // The caller's message becomes the solution text and the block with the path becomes
            // the message, the reverse of LicenseRegError, where the path goes into the solution.
            var dialogViewModel = new ErrorDialogViewModel("File in Use", fullMessage, daMessage);
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
            }
            if (result.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }
        public void GeneralError(string daMessage, string daRef)
        {
            // Joining a one-item array returns that item, so a daRef of "open" gives the message
            // "open" with no newline.
            string fullMessage = string.Join(Environment.NewLine, new[] { daRef });
            var dialogViewModel = new ErrorDialogViewModel("An unexpected error occured", fullMessage, daMessage);
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
            }
            if (result.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }
        public void AccessError(string daMessage, string daPath)
        {
            string fullMessage = string.Join(Environment.NewLine, new[] { "Please check your file", daPath });
            var dialogViewModel = new ErrorDialogViewModel("No write access", fullMessage, daMessage);
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
            }
            if (result.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }

        /// <summary>
        /// Only OK acts: it calls UnlockVolVerify, then SetVolumeAndDisableDeviceVerification, then
        /// AltStby on the receiver, in that order; Cancel or any other result changes nothing here.
        /// </summary>
        public void SetVolumeError()
        {
            var dialogViewModel = new DeviceDisconnectViewModel("Audio Device Error", "Your audio device has been disconnected after app launch. Use the new device or revert to previous audio settings.", "Switch to new audio device. DALTEVIA will revert to default audio device otherwise.");
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
                Application.current.UnlockVolVerify();
                Application.current.SetVolumeAndDisableDeviceVerification();
                Application.current._PubReceiver.AltStby();
            }
            if (result.ToString() == "Cancel")
            {
            }
        }

        /// <summary>
        /// Uses fixed texts only; Contact opens the support site and the method then returns.
        /// </summary>
        public void UpdateFailedError()
        {
            var dialogViewModel = new ErrorDialogViewModel("Error Updating Daltevia", "There were errors when downloading the files. Your files maybe locked or you do not have network connectivity. You may try again or restart your system.", "Please reach out to our support website for assistance.");
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
            }
            if (result.ToString() == "Contact")
            {
                // Goto support site
                GotoSupportSite();
            }
        }


        public void CantFindMp3Error(string daValue)
        {
            // daValue becomes the second line of the message, under the fixed request to check the
            // file.
            string fullMessage = string.Join(Environment.NewLine, new[] { "Please check your file", daValue });
            var dialogViewModel = new ErrorDialogViewModel("Sound File Error", fullMessage, "There is a missing sound file. Use the calibration dialog to replace sound with recorded voice file.");
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
            }
            if (result.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }

        /// <summary>
        /// Uses fixed texts only, with the same OK and Contact handling as the other file errors.
        /// </summary>
        public void Mp3PlaybackError()
        {
            var dialogViewModel = new ErrorDialogViewModel("Sound File Error", "There was a missing file.", "There is an error in reading the MP3 files. Please replace these files with valid MP3 files. Use the calibration dialog to replace sound with recorded voice file.");
            var result = _dialogService.OpenDialog<DialogResults>(dialogViewModel);
            if (result.ToString() == "OK")
            {
            }
            if (result.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }

        /// <summary>
        /// Passes the address from PreConfiguration to the shell, which opens it with the system's
        /// default handler for that kind of address.
        /// </summary>
        public void GotoSupportSite()
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = PreConfiguration.SupportSiteAddress();
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.Verb = "open";
                p.StartInfo.ErrorDialog = true;
                p.Start();
            }
            catch (Exception e)
            {
                // Any failure is shown as a general error with "open" as its reference, and
                // choosing Contact there calls this method again, so each press retries the
                // launch.
                GeneralError(e.Message, "open");
            }
        }
    }
}
