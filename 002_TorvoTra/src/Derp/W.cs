using System;
using System.Threading;

namespace Derp
{
    /// <summary>
    /// Pauses the running macro for EValue milliseconds on the calling thread.
    /// </summary>
    public class W : EActions
    {
        public W(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
            // A non-numeric value throws FormatException, and null becomes 0, which means no
            // pause. A negative value other than -1 makes Sleep throw, and -1 waits forever.
            int delayc = Convert.ToInt32(EValue);
            Thread.Sleep(delayc);
        }

    }
}
