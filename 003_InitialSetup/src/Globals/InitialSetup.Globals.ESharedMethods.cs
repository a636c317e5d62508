using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using InitialSetup.ECORE;
using NAudio.Wave;
using Amazon.S3.Model;
using System.Management;
using Microsoft.Win32;
using ESettings = PluginManager.ECORE.ESettings;

namespace InitialSetup.Globals
{
    /// <summary>
    ///     Defines the class holding globally accessible functions that are "globals" for a specific application
    /// </summary>
    internal static class ESharedMethods
    {
        /// <summary>
        ///     The Global accesor to the settings object
        /// </summary>
        public static ESettings Settings;

        /// <summary>
        ///     The error Helper class
        /// </summary>
        public static InitialSetup.Helpers.ErrorHelper Errors;

       
        /// <summary>
        ///     The global OS system info
        /// </summary>
        public static string SystemInfo;


        /// <summary>
        ///     The global voice status
        /// </summary>
        public static bool VoiceStatus;

        /// <summary>
        ///     The test status
        /// </summary>
        public static bool TestStatus;


        /// <summary>
        ///     The web status
        /// </summary>
        public static bool WebStatus;


        /// <summary>
        ///     Indicates if codes have been loaded
        /// </summary>
        /// <value>
        ///   <c>true</c> if [re codes loaded]; otherwise, <c>false</c>.
        /// </value>
        public static bool CodesLoaded;


        /// <summary>
        ///     Indicates if a global mic test is running
        /// </summary>
        /// <value>
        ///   <c>true</c> if [global mic test is running]; otherwise, <c>false</c>.
        /// </value>
        public static bool MicTestRunning;


        /// <summary>
        ///     Global for checking if file license exists
        /// </summary>
        /// <value>
        ///   <c>true</c> if [file license exist]; otherwise, <c>false</c>.
        /// </value>
        public static bool FileLicenseExists;


        /// <summary>
        ///     Global access to the application data folder
        /// </summary>
        /// <value>
        ///     My application data path.
        /// </value>
        public static string AppDataPath;


        /// <summary>
        ///     Global access to the certs folder
        /// </summary>
        /// <value>
        ///     My certs folder.
        /// </value>
        public static string CertsFolder;


        /// <summary>
        ///     Global access to the app root
        /// </summary>
        /// <value>
        ///     My execute path.
        /// </value>
        public static string ExecPath;


        /// <summary>
        ///     Global access to the CA certs folder
        /// </summary>
        /// <value>
        ///     My certs CA folder.
        /// </value>
        public static string CertsCaFolder;


        /// <summary>
        ///     Global access to the license file in the application data folder
        /// </summary>
        /// <value>
        ///     My file license path.
        /// </value>
        public static string FileLicensePath;

        /// <summary>
        ///     Global access to the license file in the ProgramData folder
        /// </summary>
        /// <value>
        ///     My file license path.
        /// </value>
        public static string ProgramDataLicensePath;

        /// <summary>
        ///     Global access to the check for culture
        /// </summary>
        public static bool CultureSupported;

        /// <summary>
        ///     Initialize the shared objects
        /// </summary>
        public static void Initialize()
        {
            // Resets every status flag so a repeated Initialize starts from a known state.
            CodesLoaded = false;
            MicTestRunning = false;
            FileLicenseExists = false;
            VoiceStatus = false;
            WebStatus = false;
            TestStatus = false;


            //Set other global objects
            Settings = new ESettings();
            // Created before any other step, because the later calls can report failures through
            // Errors.
            Errors = new InitialSetup.Helpers.ErrorHelper();

            // Paths must be set before anything reads CertsFolder or the license paths.
            SetAppPaths();
            // Cleared after the paths are set, so ExecPath is always empty after Initialize.
            ExecPath = String.Empty;


            //Gete System information
            GetSystemInfo();

            //Suppress the accessibility shortcut keys
            NativeMethods.ToggleAccessibilityShortcutKeys(false);

            //Set system language
            var type = Registry.GetValue(a.i.섺셆(), a.i.섺셽(), a.i.셣());

            // The speech lookup and saving the settings may throw; any failure falls back to a
            // default language.
            try
            {
                // Lists the recognizers installed on this machine; it may be empty.
                var installedVoices = System.Speech.Recognition.SpeechRecognitionEngine.InstalledRecognizers();
                //set it to a string to avoid null object exception 
                var language = String.Empty;

                //Test a set of known installed languages
                foreach (var item in installedVoices)
                {
                    // The last matching recognizer wins if several supported cultures are
                    // installed.
                    if (item.Culture.Name == a.i.섺솧())
                        language = a.i.섺솧();
                    else if (item.Culture.Name == a.i.섺셖())
                        language = a.i.섺셖();
                    else if (item.Culture.Name == a.i.섺섷())
                        language = a.i.섺섷();
                }
                //Set the class value to true
                if (language == a.i.섺솧() || language == a.i.섺셖() || language == a.i.섺섷())
                    CultureSupported = true;
                else
                {
                    // Falls back to the registry value; a null value makes ToString throw, which
                    // the catch then handles.
                    language = type.ToString();
                    CultureSupported = false;
                }
                Settings.AppLang = language;
                Settings.SaveESettings();
            }
            catch
            {
                // Reached on any exception; the settings are saved again with the default language
                // and the culture marked unsupported.
                Settings.AppLang = a.i.셣();
                Settings.SaveESettings();
                //Set the class value to false
                CultureSupported = false;
            }

            //Determine weather to the fisrt run
            HandleFirstRun();
        }

        /// <summary>
        ///     Access the global application variables
        /// </summary>
        private static void SetAppPaths()
        {
            // All paths come from fixed values, so none depends on the current directory.
            AppDataPath = a.i.섺솰();
            ProgramDataLicensePath = a.i.섺솆();
            CertsFolder = a.i.섺솳();
            CertsCaFolder = a.i.섺솦();
            // The license path is built from AppDataPath, so AppDataPath must be set first.
            FileLicensePath = Path.Combine(AppDataPath, a.i.섺솞(), a.i.섺솊());
        }

        /// <summary>
        ///     Process the system information
        /// </summary>
        /// <returns></returns>
        public static string GetSystemInfo()
        {
            //Get OS information
            var query = a.i.섺셛();

            // Runs a WMI query; this may be slow or throw if the management service is
            // unavailable.
            var searcher = new ManagementObjectSearcher(query);
            var information = searcher.Get();

            foreach (var os in information)
            {
                // If several objects are returned the last one wins; with none, SystemInfo keeps
                // its earlier value.
                SystemInfo = (string) os[a.i.섺셒()];
            }

            return SystemInfo;
        }

        /// <summary>
        ///     Launches the settings tool from the current directory and shuts down
        /// </summary>
        public static void LaunchSettingsTool()
        {
            // Resolved against the current directory, which may differ from the executable's
            // folder.
            var regko = Directory.GetCurrentDirectory();

            var regsett = Path.Combine(regko, a.i.섺솭());
            try
            {
                var reg = new Process();
                reg.StartInfo.FileName = regsett;
                reg.StartInfo.ErrorDialog = true;
                reg.Start();
            }
            catch (UnauthorizedAccessException e)
            {
                // Only access errors are handled; other start failures propagate and skip the
                // shutdown.
                Errors.AccessError(e.Message, regsett);
            }

            //Get out of here completley
            Application.Current.Shutdown();
        }

        /// <summary>
        ///     Links to the manage page of the site
        /// </summary>
        public static void OpenManageSite()
        {
            //Contact site
            try
            {
                var process = new Process();

                // Opening a page as a FileName relies on the shell; with ErrorDialog the system
                // can also show its own error box.
                process.StartInfo.FileName = 솫.솫.솣();
                process.StartInfo.ErrorDialog = true;
                process.Start();
            }
            //Error
            catch (Exception ex)
            {
                // Any failure to open the page is shown in the general error dialog.
                Errors.GeneralError(ex.Message, a.i.셣());
            }
        }

        /// <summary>
        ///     Links to the online searcher
        /// </summary>
        public static void OpenSearchSite()
        {
            //Contact site
            try
            {
                var process = new Process();

                process.StartInfo.FileName = 솫.솫.셋();
                process.StartInfo.ErrorDialog = true;
                process.Start();
            }
            //Error
            catch (Exception ex)
            {
                Errors.GeneralError(ex.Message, a.i.셣());
            }
        }

        /// <summary>
        ///     Links to the main site for information
        /// </summary>
        public static void OpenMainSiteAndExit()
        {
            try
            {
                var process = new Process();

                process.StartInfo.FileName = 솫.솫.솠();
                process.StartInfo.ErrorDialog = true;
                process.Start();
            }
            //Error
            catch (Exception ex)
            {
                Errors.GeneralError(ex.Message, a.i.셣());
            }

            // Shuts down whether or not the page opened.
            Application.Current.Shutdown();
        }


        /// <summary>
        ///     Restarts the EBot
        /// </summary>
        public static void Restart()
        {
            //Restore the accessibility shortcut keys
            NativeMethods.ToggleAccessibilityShortcutKeys(true);
            //Shut off the application
            Application.Current.Shutdown();
        }

        /// <summary>
        ///     Handles the first run
        /// </summary>
        private static void HandleFirstRun()
        {
            //Are we running for the first time?
            var editor = Registry.CurrentUser.CreateSubKey(a.i.섺솖());
            // Opening with write access is not needed after CreateSubKey, which already returns a
            // writable key or creates it.
            var check = Registry.CurrentUser.OpenSubKey(a.i.섺솖(), true);
            // Null means the key could not be created; first-run is then not recorded.
            if (editor == null) return;
            // The marker is written as a DWord of 1 on every start, not only the first.
            editor.SetValue(a.i.섺솩(), 1, RegistryValueKind.DWord);
            editor.Close();
        }
    }
}
