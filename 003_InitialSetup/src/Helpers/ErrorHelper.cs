/*
 * Shows the program's error and alert dialogs and acts on the choice the user makes. Each public
 * method assembles two or three text parts, mostly from a.i calls with the caller's message or
 * path mixed in, and passes them in order to a dialog view model. It then opens that view model
 * through the dialog service built in the constructor. The returned result is compared by its
 * string form with fixed values to pick a follow-up: opening the support site, restarting through
 * ESharedMethods, or saving a settings change. GotoSupportSite reports its own failures back
 * through GeneralError.
 */
using System;
using System.Diagnostics;
using System.Linq;
using InitialSetup.Services;
using Amazon.S3.Model;
using SimpleWPF.Dialog;

namespace InitialSetup.Helpers
{
    /// <summary>
    /// ESharedMethods.Initialize creates one instance and stores it in ESharedMethods.Errors,
    /// through which ESharedMethods reports launch and site-opening failures.
    /// </summary>
    public class ErrorHelper
    {
        /// <summary>
        /// Every method below opens its view model through this service and compares the returned
        /// result as a string.
        /// </summary>
        public IDialogService _dialogService;

        /// <summary>
        /// Creating a DialogWindow runs InitializeComponent, so an ErrorHelper must be built on a
        /// thread that can create WPF windows; every dialog then goes through the service wrapping
        /// this one window.
        /// </summary>
        public ErrorHelper()
        {
            var daWindow = new DialogWindow();
            _dialogService = new DialogService(daWindow);
        }

        /************************ALERT CALL**************************/

        /// <summary>
        ///     Calls The Alert Dialog
        /// </summary>
        public void AlertError()
        {
            // Item1 and Item2 go to AlertDialogViewModel in that order, and the result is compared
            // only with a.i.섺솕().
            var daContent =
                (a.i.섺솬(),
                    
                    a.i.셣());

            var errorDialog = new PluginManager.Dialogs.Alert.AlertDialogViewModel(daContent.Item1, daContent.Item2);
            var results = _dialogService.OpenDialog(errorDialog);
            if (results.ToString() == a.i.섺솕())
            {
            }
        }

        /************************LICENSE ERROR CALL**************************/

        /// <summary>
        ///     Calls The Potential License Error Dialog
        /// </summary>
        /// <param name="daPath">The path of the file</param>
        public void LicenseRegError(string daPath)
        {
            // string.Join puts a.i.섺솘() between its other arguments: with a text part T and a path
            // P, the message is T, then the separator, then P.
            var registryMessage =
                string.Join(
                    a.i.섺솘(),
                    a.i.섺솏(),
                    daPath);

            var daContent =
                (a.i.섺솁(),
                    a.i.섺소(),
                    registryMessage);

            // Unlike the alert, the error view model takes three parts, and here the joined
            // message with the path is the third.
            var errorDialog = new Dialogs.Error.ErrorDialogViewModel(daContent.Item1, daContent.Item2, daContent.Item3);
            var results = _dialogService.OpenDialog(errorDialog);
            // VoiceStatus is set first; Restart then restores the saved accessibility shortcut-key
            // settings and calls Application.Current.Shutdown.
            if (results.ToString() == a.i.섺섽())
            {
                Globals.ESharedMethods.VoiceStatus = true;
                Globals.ESharedMethods.Restart();
            }

            // The a.i.섺솉() result opens the support site, and the same check ends most of the
            // methods below.
            if (results.ToString() == a.i.섺솉())
                GotoSupportSite();
        }

        /************************FAIL TO OPEN WEBSITE**************************/

        /// <summary>
        ///     Calls The Fail to Open Website Dialog
        /// </summary>
        /// <param name="daPath">The path of the file</param>
        public void WebsiteError(string daPath)
        {
            var registryMessage = a.i.섺솙();

            // All three dialog parts here come from fixed a.i strings.
            var daContent =
                (a.i.섺셇(),
                    a.i.섺솂(),
                    registryMessage);

            var errorDialog = new Dialogs.Error.ErrorDialogViewModel(daContent.Item1, daContent.Item2, daContent.Item3);
            var results = _dialogService.OpenDialog(errorDialog);
            if (results.ToString() == a.i.섺섽())
            {
            }

            if (results.ToString() == a.i.섺솉())
                GotoSupportSite();
        }

        /************************PLUGIN LOADTIME ERROR CALL**************************/

        /// <summary>
        ///     Calls The Plugin Loadtime Error Dialog
        /// </summary>
        /// <param name="daPath">The path of the file</param>
        public void PluginLoadError(string daPath)
        {
            // The path follows a.i.섺셴() after the a.i.섺솘() separator, in the same form as
            // LicenseRegError.
            var registryMessage =
                string.Join(
                    a.i.섺솘(),
                    a.i.섺셴(),
                    daPath);

            // The tuple holds only two parts, so the joined message with the path is the second
            // dialog argument and the separate fixed value daValue is the third.
            var daContent =
                (a.i.섺솄(),
                    
                    registryMessage);
            var daValue = a.i.섺손();

            var errorDialog =
                new Dialogs.Error.ErrorDialogViewModel(daContent.Item1, daContent.Item2, daValue);
            var results = _dialogService.OpenDialog(errorDialog);
            if (results.ToString() == a.i.섺섽())
            {
            }

            if (results.ToString() == a.i.섺솉())
                GotoSupportSite();
        }

        /************************IO ERROR CALL**************************/

        /// <summary>
        ///     Calls The IO Error Dialog
        /// </summary>
        /// <param name="daMessage">The error message</param>
        /// <param name="daPath">The path of the file</param>
        public void IOError(string daMessage, string daPath)
        {
            // Joined in the same form as PluginLoadError, while the caller's daMessage becomes the
            // dialog's third part.
            var IOMessage =
                string.Join(
                    a.i.섺솘(),
                    a.i.섺셴(),
                    daPath);

            var daContent =
                (a.i.섺센(),
                    IOMessage);

            var errorDialog =
                new Dialogs.Error.ErrorDialogViewModel(daContent.Item1, daContent.Item2, daMessage);
            var results = _dialogService.OpenDialog(errorDialog);
            if (results.ToString() == a.i.섺섽())
            {
            }

            if (results.ToString() == a.i.섺솉())
                GotoSupportSite();
        }

        /************************GENERAL ERROR CALL**************************/

        /// <summary>
        ///     Calls The General Error Dialog
        /// </summary>
        /// <param name="daMessage">The error message</param>
        /// <param name="daRef">reference</param>
        public void GeneralError(string daMessage, string daRef)
        {
            // The reference text forms the second dialog part and daMessage the third; the
            // site-opening methods and GotoSupportSite pass an exception message with a.i.셣() as
            // the reference.
            var generalMessage =
                string.Join(
                    a.i.섺셓(),
                    daRef);

            var daContent =
                (a.i.섺셀(),
                    generalMessage);

            var errorDialog =
                new Dialogs.Error.ErrorDialogViewModel(daContent.Item1, daContent.Item2, daMessage);
            var results = _dialogService.OpenDialog(errorDialog);
            if (results.ToString() == a.i.섺섽())
            {
            }

            if (results.ToString() == a.i.섺솉())
                GotoSupportSite();
        }

        /************************ACCESS ERROR CALL**************************/

        /// <summary>
        ///     Calls The Access Error Dialog
        /// </summary>
        /// <param name="daMessage">The error message</param>
        /// <param name="daPath">The path of the file</param>
        public void AccessError(string daMessage, string daPath)
        {
            // Builds the same content as IOError; LaunchSettingsTool calls it with the
            // UnauthorizedAccessException message and the settings tool path.
            var IOMessage =
                string.Join(
                    a.i.섺솘(),
                    a.i.섺셴(),
                    daPath);

            var daContent =
                (a.i.섺센(),
                    IOMessage);

            var errorDialog =
                new Dialogs.Error.ErrorDialogViewModel(daContent.Item1, daContent.Item2, daMessage);
            var results = _dialogService.OpenDialog(errorDialog);
            if (results.ToString() == a.i.섺섽())
            {
            }

            if (results.ToString() == a.i.섺솉())
                GotoSupportSite();
        }

        /************************GENERATE AUDIO VALUE CALL**************************/

        /// <summary>
        ///     Calls The Cant Generate Audio Dialog
        /// </summary>
        public void SetVolumeError()
        {
            // This method and NoControllerOnRefreshError use PluginManager's
            // DeviceDisconnectViewModel instead of the local error view model, and check a.i.섺솕()
            // rather than the support-site value.
            var daContent =
                (a.i.섺셈(),
                    a.i.섺섴(),
                    a.i.섺셞());
           
            var deviceDisConnectError =
                new PluginManager.Dialogs.DeviceDisconnect.DeviceDisconnectViewModel(daContent.Item1, daContent.Item2, daContent.Item3);
            var results = _dialogService.OpenDialog(deviceDisConnectError);
            if (results.ToString() == a.i.섺섽())
            {
            }

            if (results.ToString() == a.i.섺솕())
            {
            }
        }

        /************************CONNECT CONTROLLER CALL**************************/

        /// <summary>
        ///     Calls The No Controller Refresh Dialog
        /// </summary>
        public void NoControllerOnRefreshError()
        {
            var daContent =
                (a.i.섺솱(),
                    a.i.섺솚(),
                    a.i.섺셲());

            var noControllerOnRefresh =
                new PluginManager.Dialogs.DeviceDisconnect.DeviceDisconnectViewModel(daContent.Item1, daContent.Item2, daContent.Item3);
            var results = _dialogService.OpenDialog(noControllerOnRefresh);
            if (results.ToString() == a.i.섺섽())
            {
            }

            if (results.ToString() == a.i.섺솕())
            {
                // LastControlType is changed and saved at once with SaveESettings;
                // ESharedMethods.Initialize must have run first, because Settings stays null until
                // then.
                Globals.ESharedMethods.Settings.LastControlType = a.i.섺셡();
                Globals.ESharedMethods.Settings.SaveESettings();
            }
        }

        /************************CANT AUTO UPDATE CALL**************************/

        /// <summary>
        ///     Calls The Cannot Auto Update
        /// </summary>
        public void UpdateFailedError()
        {
            var daContent =
                (a.i.섺셠(),
                    a.i.섺셨(),
                    a.i.섺솈());

            var errorDialog =
                new Dialogs.Error.ErrorDialogViewModel(daContent.Item1, daContent.Item2, daContent.Item3);
            var results = _dialogService.OpenDialog(errorDialog);
            if (results.ToString() == a.i.섺섽())
            {
            }

            if (results.ToString() == a.i.섺솉())
                GotoSupportSite();
        }

        /// <summary>
        ///     Calls The Cant Find MP3 Dialog
        /// </summary>
        public void CantFindMp3Error(string daValue)
        {
            // The caller's daValue is joined after a.i.섺션() and becomes the middle part, between
            // two fixed strings.
            var IOMessage =
                string.Join(
                    a.i.섺솘(),
                    a.i.섺션(),
                    daValue);

            var daContent =
                (a.i.섺셣(),
                    IOMessage,
                    a.i.섺셙());

            var errorDialog =
                new Dialogs.Error.ErrorDialogViewModel(daContent.Item1, daContent.Item2, daContent.Item3);
            var results = _dialogService.OpenDialog(errorDialog);
            if (results.ToString() == a.i.섺섽())
            {
            }

            if (results.ToString() == a.i.섺솉())
                GotoSupportSite();
        }


        /// <summary>
        ///     Calls The MP3 Play-Back Dialog
        /// </summary>
        public void Mp3PlaybackError()
        {
            // Shares its first part, a.i.섺셣(), with CantFindMp3Error but takes no caller input.
            var daContent =
                (a.i.섺셣(),
                    a.i.섺솨(),
                    a.i.섺셜());

            var errorDialog =
                new Dialogs.Error.ErrorDialogViewModel(daContent.Item1, daContent.Item2, daContent.Item3);
            var results = _dialogService.OpenDialog(errorDialog);
            if (results.ToString() == a.i.섺섽())
            {
            }

            if (results.ToString() == a.i.섺솉())
                GotoSupportSite();
        }

        /// <summary>
        ///     Calls the Support Site
        /// </summary>
        public void GotoSupportSite()
        {
            // UseShellExecute hands the target from 솫.솫.솠() to the shell with the verb a.i.셣(), so
            // it need not be an executable; ErrorDialog lets Windows show its own message if the
            // start fails.
            try
            {
                var process = new Process();
                process.StartInfo.FileName = 솫.솫.솠();
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.Verb = a.i.셣();
                process.StartInfo.ErrorDialog = true;
                process.Start();
            }
            catch (Exception ex)
            {
                // GeneralError's a.i.섺솉() choice calls this method again, so a start that keeps
                // failing can cycle between the two for as long as the user keeps choosing it.
                GeneralError(ex.Message, a.i.셣());
            }
        }
    }
}
