using TorvoTra;
using TorvoTra.Models;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Derp
{
    /// <summary>
    /// Opens the file or link in EValue through the shell with the verb from OpenDropDownAction.
    /// </summary>
    public class LW : EActions
    {
        public LW(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
                Process PD = new Process();
                PD.StartInfo.FileName = EValue;
                // The shell is needed both for the Verb and for opening documents and links, not
                // just executables.
                PD.StartInfo.UseShellExecute = true;
                PD.StartInfo.Verb = DynamicConstants.OpenDropDownAction;
                PD.StartInfo.ErrorDialog = true;
                PD.Start();
            }
            catch (Exception ee) when (ee is IOException || ee is Win32Exception)
            {
                Thread daThread = new Thread(() => SetError.IOError(ee.Message, EValue));

                daThread.SetApartmentState(ApartmentState.STA);

                daThread.Start();

                daThread.Join();
            }


        }

    }
}
