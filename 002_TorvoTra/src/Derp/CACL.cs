using TorvoTra.Models;

namespace Derp
{
    /// <summary>
    /// Clears every stored recorded command; the constructor values are not used by ERun.
    /// </summary>
    public class CACL : EActions
    {
        public CACL(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
            // Clearing an empty collection is allowed and does nothing.
            ActiveLoadedApp.RevMacros.StoredRevCmds.Clear();
        }
    }
}
