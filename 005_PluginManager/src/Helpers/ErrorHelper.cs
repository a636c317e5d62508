/*
 * Shows the app's error and warning dialogs. Each public method builds a dialog view model from
 * resource strings and its arguments and opens it through the one DialogService made in the
 * constructor. It then compares the string form of the returned result with DialogResultValues to
 * choose a follow-up. In most of these dialogs the second button opens the support site through
 * GotoSupportSite. In the no-controller dialog it instead stores a control type in the settings
 * and saves them.
 */
using PluginManager.Dialogs.Alert;
using PluginManager.Dialogs.DeviceDisconnect;
using PluginManager.Dialogs.Error;
using PluginManager.Properties;
using PluginManager.Services;
using SimpleWPF.Dialog;
using System;
using System.Diagnostics;

namespace PluginManager.Helpers
{
    public class ErrorHelper
    {
        public IDialogService _dialogService;

        /// <summary>
        /// The service built here over a new DialogWindow is the one every method below opens its
        /// dialog through.
        /// </summary>
        public ErrorHelper()
        {
            var o = new DialogWindow();
            _dialogService = new DialogService(o);
        }
        public void AlreadyLoadedError(string title, string message, string solution)
        {

            // ErrorDialogViewModel takes three texts in the order title, message and solution, and
            // the other error methods fill those same three slots.
            var p = new ErrorDialogViewModel(title, message, solution);
            var result = _dialogService.OpenDialog(p);
            if (result.ToString() == DialogResultValues.Button_1)
            {

            }
            if (result.ToString() == DialogResultValues.Button_2)
            {

            }


        }
        public void WebsiteError(string daPath)
        {
            var aPath = "https://support.example/doc.php#LoaderGeneral";
            // The fixed title and message point the user at a loader update, and the second button
            // opens the support site.
            var p = new ErrorDialogViewModel("Website Error", "Check for an updated loader.", aPath);
            var result = _dialogService.OpenDialog(p);
            if (result.ToString() == DialogResultValues.Button_1)
            {

            }
            if (result.ToString() == DialogResultValues.Button_2)
            {
                GotoSupportSite();
            }

        }
        public void AlertError()
        {
            // AlertDialogViewModel takes only a title and a message, unlike the three texts of the
            // error dialogs, and its results are compared with Button_2 and Button_3.
            var p = new AlertDialogViewModel("Warning", Resources.EMSErrorWarning);
            var result = _dialogService.OpenDialog(p);
            
            if (result.ToString() == DialogResultValues.Button_2)
            {
               
            }
            if (result.ToString() == DialogResultValues.Button_3)
            {
               
            }

        }
        public void PluginLoadError(string daPath)
        {
            // The path follows the SupportPath label, so a daPath of plugins\a.dll shows as
            // "<SupportPath>: plugins\a.dll" in the message slot.
            var aPath = Resources.SupportPath + ": " + daPath;
            var p = new ErrorDialogViewModel(Resources.PluginLoadError, aPath, Resources.SupportPath2);
            var result = _dialogService.OpenDialog(p);
            if (result.ToString() == DialogResultValues.Button_1)
            {
                
            }
            if (result.ToString() == DialogResultValues.Button_2)
            {
                GotoSupportSite();
            }
            
        }
        public void IOError(string daMessage, string daPath)
        {
            var aPath = Resources.SupportPath + ": " + daPath;
            // The caller's message starts the solution text, and IOError2 is appended straight
            // after it with no separator added.
            var p = new ErrorDialogViewModel(Resources.IOError, aPath, daMessage + Resources.IOError2);
            var result = _dialogService.OpenDialog(p);
            if (result.ToString() == DialogResultValues.Button_1)
            {
                
            }
            if (result.ToString() == DialogResultValues.Button_2)
            {
                
                GotoSupportSite();
            }
            
        }
        public void GeneralError(string daMessage, string daRef)
        {
            
            // daRef fills the message slot and daMessage the solution slot, the reverse of their
            // parameter order.
            var p = new ErrorDialogViewModel(Resources.GeneralError, daRef, daMessage);
            var result = _dialogService.OpenDialog(p);
            if (result.ToString() == DialogResultValues.Button_1)
            {
                
            }
            if (result.ToString() == DialogResultValues.Button_2)
            {
                
                GotoSupportSite();
            }
            
        }
        public void AccessError(string daMessage, string daPath)
        {
            var aPath = Resources.SupportPath + ": " + daPath;
            // Same layout and title as IOError, but the solution text is the caller's message
            // alone.
            var p = new ErrorDialogViewModel(Resources.IOError, aPath, daMessage);
            var result = _dialogService.OpenDialog(p);
            if (result.ToString() == DialogResultValues.Button_1)
            {
                
            }
            if (result.ToString() == DialogResultValues.Button_2)
            {
                GotoSupportSite();
            }
            
        }
        public void SetVolumeError()
        {
            // Device problems use DeviceDisconnectViewModel, and all three of its texts come from
            // resources.
            var p = new DeviceDisconnectViewModel(Resources.SetVolumeError, Resources.SetVolumeError2, Resources.SetVolumeError3
);
            var result = _dialogService.OpenDialog(p);
            if (result.ToString() == DialogResultValues.Button_1)
            {
                
            }
            if (result.ToString() == DialogResultValues.Button_2)
            {
                
            }
            
        }
        public void NoControllerOnRefreshError()
        {
            var p = new DeviceDisconnectViewModel(Resources.ControlDeviceError, Resources.ControlDeviceError2, Resources.ControlDeviceError3);
            var result = _dialogService.OpenDialog(p);
            if (result.ToString() == DialogResultValues.Button_1)
            {
                
            }
            if (result.ToString() == DialogResultValues.Button_2)
            {
                // The second button records ControlModeType as the last control type and saves the
                // settings right away.
                SettingsStore.ESettings.LastControlType = Resources.ControlModeType;
                SettingsStore.ESettings.SaveESettings();
            }
            
        }
        public void UpdateFailedError()
        {
            var p = new ErrorDialogViewModel(Resources.UpdateFailedError, Resources.UpdateFailedError2, Resources.UpdateFailedError3);
            var result = _dialogService.OpenDialog(p);
            if (result.ToString() == DialogResultValues.Button_1)
            {
                
            }
            if (result.ToString() == DialogResultValues.Button_2)
            {
                GotoSupportSite();
            }
            
        }
        public void CantFindMp3Error(string daValue)
        {
            // The missing value follows the Mp3Error3 label, so intro.mp3 shows as "<Mp3Error3>:
            // intro.mp3".
            var aPath = Resources.Mp3Error3 + ": " + daValue;

            var p = new ErrorDialogViewModel(Resources.Mp3Error, aPath, Resources.Mp3Error2);
            var result = _dialogService.OpenDialog(p);
            if (result.ToString() == DialogResultValues.Button_1)
            {
                
            }
            if (result.ToString() == DialogResultValues.Button_2)
            {
                GotoSupportSite();
            }
        }
        public void Mp3PlaybackError()
        {
            var p = new ErrorDialogViewModel(Resources.Mp3Error, Resources.Mp3Error4, Resources.Mp36IDError);
            var result = _dialogService.OpenDialog(p);
            if (result.ToString() == DialogResultValues.Button_1)
            {
                
            }
            if (result.ToString() == DialogResultValues.Button_2)
            {
                GotoSupportSite();
            }

        }
        public void GotoSupportSite()
        {
            try
            {
                var process = new Process();
                process.StartInfo.FileName = Resources.SupportSite;
                // With UseShellExecute the shell opens the target by its own file association, for
                // example a web page in the default browser.
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.Verb = Resources.GeneralErrorRef;
                // ErrorDialog asks Windows to show its own dialog when the target cannot be
                // opened.
                process.StartInfo.ErrorDialog = true;
                process.Start();
            }
            catch (Exception ex)
            {
                // A failure to start is shown through GeneralError, whose second button calls back
                // into this method.
                GeneralError(ex.Message, Resources.GeneralErrorRef);
            }
        }



    }
}
