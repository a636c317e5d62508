using TorvoTra;
using TorvoTra.Models;
using System;
using System.IO;
using System.Threading;

namespace Derp
{
    /// <summary>
    /// Returns to the previously active mode, keeping the profile enabled only when KeyLock is on.
    /// </summary>
    public class LLM : EActions
    {
        /// <summary>
        /// Holds the mode path captured before the settings are changed, so the load thread reads
        /// the earlier value.
        /// </summary>
        public string daEValue = String.Empty;



        public LLM(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
        {

            EValue = ThisValue;
            EHold = derpDelay;
            KeyLock = daKeyLock;
            Flag1 = daFlag1;
            Flag2 = daFlag2;


        }

        public override string Flag2 { get; set; }

        public override string Flag1 { get; set; }

        public override string KeyLock { get; set; }

        public override string EValue { get; set; }

        public override string EHold { get; set; }

        public override void ERun()
        {

            try
            {
                // This capture must come before the overwrite on the next line, or MyThread would
                // load the mode that was just stored. The hub stores the mode as "<Mode>.exe", so
                // the mode file is taken by its own extension.
                daEValue = Path.ChangeExtension(ActiveLoadedApp.Settings.LastActiveMode, ".xml");
                ActiveLoadedApp.Settings.LastActiveMode = ActiveLoadedApp.ProfileSettings.LastActiveMode;
                // Saves the settings now, so the new last-active mode is stored even if loading
                // fails afterwards.
                ActiveLoadedApp.Settings.SaveESettings();

                ActiveLoadedApp.ReadProfiles();
                ActiveLoadedApp.DisableProfile();
                // Any KeyLock value other than KeyLockOn leaves the profile disabled.
                if (KeyLock == DynamicConstants.KeyLockOn)
                {
                    ActiveLoadedApp.EnableProfile();
                }

                // Runs on an STA thread because WPF objects need a single-threaded apartment; Join
                // waits until the mode has loaded before ReadMode.
                Thread daThread = new Thread(MyThread);
                daThread.SetApartmentState(ApartmentState.STA);
                daThread.Start();
                daThread.Join();

                ActiveLoadedApp.ReadMode();


                GPDetail GPD = new GPDetail(ActiveLoadedApp.ProfileSettings.ActivePluginName, ActiveLoadedApp.ProfileSettings.ActivePluginIcon,
                    ActiveLoadedApp.ProfileSettings.ActiveModeName, ActiveLoadedApp.ProfileSettings.ActiveModeType, String.Empty,
                    ActiveLoadedApp.ProfileSettings.ActiveFirstLoaded, String.Empty, String.Empty, String.Empty, String.Empty,
                    String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty);

                ActiveLoadedApp.ActiveFileOperations.SaveNewModeXml(GPD, DirectoryHelper.GetCurrentDirectory());

            }
            catch (Exception ee)
            {

                // The error is shown on an STA thread and ERun waits for it.
                Thread daThread = new Thread(() => SetError.IOError(ee.Message, EValue));

                daThread.SetApartmentState(ApartmentState.STA);

                daThread.Start();

                daThread.Join();

            }

        }
        private void MyThread() => ActiveLoadedApp.LoadMode(daEValue);
    }
}
