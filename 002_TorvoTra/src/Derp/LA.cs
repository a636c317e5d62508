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
    /// Starts the program or file in EValue with the elevation verb, so Windows asks for
    /// administrator rights.
    /// </summary>
    public class LA : EActions
    {
        public LA(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
                // A Verb only takes effect through the shell, so UseShellExecute must stay true.
                PD.StartInfo.UseShellExecute = true;
                PD.StartInfo.Verb = DynamicConstants.RunAs;
                // With ErrorDialog set, Windows shows its own dialog when the file cannot be
                // started.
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
