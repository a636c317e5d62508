/*
 * Builds one dialog view model for each kind of failure, with fixed title and text. It opens the
 * dialog through a DialogService that wraps a single DialogWindow made in the constructor, then
 * reacts to the returned result by comparing its text. In most methods a result of "Contact" opens
 * the support page. LicenseRegError also shuts the application down on "Continue". DasCore keeps
 * one instance in SetError.
 */
namespace DalteviaUpdater.Helpers
{
    using Services;
    using SimpleWPF.Dialog;
    using System.Diagnostics;
    using Dialogs.Alert;
    using DalteviaUpdater.Dialogs.DeviceDisconnect;
    using DalteviaUpdater.Dialogs.Error;
    using System;
    using ECORE;

    public class ErrorHelper
    {

        public IDialogService _dialogService;
        /// <summary>
        /// One DialogWindow is shared by every dialog this instance opens.
        /// </summary>
        public ErrorHelper()
        {
            var daWindow = new DialogWindow();
            _dialogService = new DialogService(daWindow);

        }

        public void AlertError()
        {
            // The result is ignored, so this dialog only informs, and its second text is empty.
            var daVM = new AlertDialogViewModel("Issue Detected", "");
            _dialogService.OpenDialog(daVM);
        }

        public void LicenseRegError(string daPath)
        {
            // The path goes into the third, detail text, after "Error Description:" and two
            // spaces.
            var daDescriptor = "Error Description: " + " " + daPath;
            var daVM = new ErrorDialogViewModel("License Registration Issue", "Daltevia cannot register your license.  Please Contact Support and provide the Error Description.", daDescriptor);
            var daResult = _dialogService.OpenDialog(daVM);

            // The result is matched by its string form, so only results whose ToString is exactly
            // "Continue" or "Contact" lead to an action; any other result just returns.
            if (daResult.ToString() == "Continue")
            {
                // Only this method acts on Continue, by ending the application.
                DasCore.ShutdownApp();
            }

            if (daResult.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }
        public void WebsiteError(string daPath)
        {
            var daDescriptor = "Check your Internet connection. If it is working, select Continue to proceed.  If this error persists, please Contact Support";
            var daVM = new ErrorDialogViewModel("Server Issue", "Daltevia cannot connect to the update server.", daDescriptor);
            var daResult = _dialogService.OpenDialog(daVM);

            if (daResult.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }

        /// <summary>
        /// The exception message becomes the detail text, and the path goes into the main text.
        /// </summary>
        public void IOError(string daMessage, string daPath)
        {
            var daExtra = "The file affected is at this location: " + " " + daPath;
            var daVM = new ErrorDialogViewModel("Issue with File/Folder", daExtra, daMessage);
            var daResult = _dialogService.OpenDialog(daVM);

            if (daResult.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }

        public void GeneralError(string daMessage, string daRef)
        {
            var daExtra = "Please Contact Support and reference the Error Message and Reference." + " " + daRef;
            var daVM = new ErrorDialogViewModel("Error Detected", daExtra, daMessage);
            var daResult = _dialogService.OpenDialog(daVM);

            if (daResult.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }

        /// <summary>
        /// Builds the same dialog as IOError, with the same title and text layout.
        /// </summary>
        public void AccessError(string daMessage, string daPath)
        {
            var daExtra = "The file affected is at this location: " + " " + daPath;
            var daVM = new ErrorDialogViewModel("Issue with File/Folder", daExtra, daMessage);
            var daResult = _dialogService.OpenDialog(daVM);

            if (daResult.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }

        /// <summary>
        /// Uses the device-disconnect dialog instead of the error dialog and does not look at its
        /// result.
        /// </summary>
        public void SetVolumeError()
        {
            var daVM = new DeviceDisconnectViewModel("Headset/Mic is not connected", "A Headset or Microphone is required.", "Please plug in a Headset or Microphone and click REFRESH.  If a device is already plugged in, click on OK and go to Settings to set it to the Default Input Device");
            _dialogService.OpenDialog(daVM);
        }
        public void UpdateFailedError()
        {
            var daVM = new ErrorDialogViewModel("Update Check Failed.", "The Auto-Update sequence has failed.", "Please verify that your computer is connected to the Internet to receive any updates.  Click OK to continue.   If your computer is connected to the Internet, please click SUPPORT and let us know.");
            var daResult = _dialogService.OpenDialog(daVM);

            if (daResult.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }

        /// <summary>
        /// daValue is inserted into the message as the location of the audio file.
        /// </summary>
        public void CantFindMp3Error(string daValue)
        {
            var daIssue = "Unable to locate the Audio File at this location: " + " " + daValue;
            var daVM = new ErrorDialogViewModel("Audio File Playback Issue.", daIssue, "Verify that the Audio File is present in the location. If not, place the Audio File into the location.  Also, verify that the Audio File is correctly associated with the Command in the Plugin Designer.");
            var daResult = _dialogService.OpenDialog(daVM);

            if (daResult.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }

        public void Mp3PlaybackError()
        {
            var daVM = new ErrorDialogViewModel("Audio File Playback Issue.", "Daltevia is unable to play the requested Audio File.", "Check if anti-virus software is preventing Daltevia from processing sound.   If the error persists, please contact support.");
            var daResult = _dialogService.OpenDialog(daVM);

            if (daResult.ToString() == "Contact")
            {
                GotoSupportSite();
            }
        }

        /// <summary>
        /// Opens the support address from Resources through the shell, so the default handler for
        /// that address is used.
        /// </summary>
        public void GotoSupportSite()
        {
            try
            {
                var daCheckWeb = new Process();

                daCheckWeb.StartInfo.FileName = Properties.Resources.DalteviaWebsiteSupport;
                daCheckWeb.StartInfo.UseShellExecute = true;
                daCheckWeb.StartInfo.Verb = "";
                daCheckWeb.StartInfo.ErrorDialog = true;
                daCheckWeb.Start();
            }
            catch (Exception daEx)
            {
                // GeneralError calls back into this method when Contact is chosen. As long as the
                // start keeps failing and Contact keeps being chosen, the two methods keep calling
                // each other.
                GeneralError(daEx.Message, "Issue with Support website.  Try again latter.");
            }

        }
    }
}
