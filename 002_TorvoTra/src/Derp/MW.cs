using System;
using InputManager;

namespace Derp;

/// <summary>
/// Macro action that turns the mouse wheel by the amount in EValue, as the designer writes it:
/// "2000" scrolls up, "-2000" down.
/// </summary>
public class MW : EActions
{
    public MW(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
        // A value that is not an Int32 throws.
        Mouse.Scroll(Convert.ToInt32(EValue));
    }
}
