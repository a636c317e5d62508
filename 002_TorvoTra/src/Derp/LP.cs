using TorvoTra.Models;
using System;
using System.IO;
using System.Threading;

namespace Derp
{
    /// <summary>
    /// Switches to the mode file named by EValue inside the mode folder, then saves the result as
    /// the new current mode.
    /// </summary>
    public class LP : EActions
    {
        public LP(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
                // EValue is a file name relative to ModeFolder; if EValue is an absolute path,
                // Path.Combine returns EValue unchanged.
                string SearchPath = Path.Combine(ActiveLoadedApp.ModeFolder, EValue);
                ActiveLoadedApp.ReadProfiles();
                ActiveLoadedApp.DisableProfile();
                ActiveLoadedApp.EnableProfile();
                // LoadMode runs on its own STA thread because WPF objects need a single-threaded
                // apartment; Join blocks until loading ends.
                Thread daThread = new Thread(() => ActiveLoadedApp.LoadMode(SearchPath));
                daThread.SetApartmentState(ApartmentState.STA);
                daThread.Start();
                daThread.Join();
                // Waits one second after loading before the mode is read back.
                Thread.Sleep(1000);
                ActiveLoadedApp.ReadMode();
                // Only the plugin, mode and first-loaded fields are carried over; every other
                // field is saved empty.
                GPDetail GPD = new GPDetail(ActiveLoadedApp.ProfileSettings.ActivePluginName, ActiveLoadedApp.ProfileSettings.ActivePluginIcon,
                ActiveLoadedApp.ProfileSettings.ActiveModeName, ActiveLoadedApp.ProfileSettings.ActiveModeType, String.Empty,
                ActiveLoadedApp.ProfileSettings.ActiveFirstLoaded, String.Empty, String.Empty,
                String.Empty, String.Empty, String.Empty,
                String.Empty, String.Empty, String.Empty,
                String.Empty, String.Empty, String.Empty);
                ActiveLoadedApp.ActiveFileOperations.SaveNewModeXml(GPD, DirectoryHelper.GetCurrentDirectory());

            }
            catch (Exception ee)
            {

                // The error is shown on a separate STA thread so a WPF window can open, and Join
                // keeps ERun from returning before it is closed.
                Thread daThread = new Thread(() => SetError.IOError(ee.Message, EValue));

                daThread.SetApartmentState(ApartmentState.STA);

                daThread.Start();

                daThread.Join();

            }

        }

    }
}
