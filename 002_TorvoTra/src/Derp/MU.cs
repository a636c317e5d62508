using System;
using InputManager;

namespace Derp;

/// <summary>
/// Macro action that releases the mouse button in EValue (the designer's MOUSEUP).
/// </summary>
public class MU : EActions
{
    public MU(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
        // EValue is the button, "LEFT", "RIGHT" or "MIDDLE"; any other text throws.
        Mouse.ButtonUp((Mouse.MouseKeys)Enum.Parse(typeof(Mouse.MouseKeys), EValue, true));
    }
}
