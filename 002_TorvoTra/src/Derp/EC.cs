using System;
using System.Threading;
using TorvoTra;

namespace Derp
{
    /// <summary>
    /// Runs another command by name, which lets one command chain into another.
    /// </summary>
    public class EC : EActions
    {
        public EC(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
                // Any exception from the chained command ends up in the catch below, not only
                // lookup failures.
                DalteviaMain.Engine.RunDaECCmd(EValue);
            }
            catch (Exception)
            {
                // The last spoken command is read before starting the thread, so the error message
                // holds the value from the moment of failure.
                string lastSpokenCmd = DalteviaMain.Engine.LastSpokenCmd;
                Thread thread = new Thread(() =>
                {
                    SetError.GeneralError(Constants.뤕룢() + EValue + Constants.뤕뤦(),
                        Constants.뤕룶() + lastSpokenCmd + Constants.뤕룩() + EValue + Constants.룈뤏());
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
                return;
            }
        }

    }
}
