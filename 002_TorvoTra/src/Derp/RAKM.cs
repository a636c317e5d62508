using TorvoTra.Models;

namespace Derp
{
    /// <summary>
    /// Re-enables the active key profile; EValue and the flags are stored but not read here.
    /// </summary>
    public class RAKM : EActions
    {
        public RAKM(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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

        /// <summary>
        /// Has no try/catch, so any exception from EnableProfile reaches the caller.
        /// </summary>
        public override void ERun()
        {
            ActiveLoadedApp.EnableProfile();

        }

    }
}
