using System;
using System.Threading;
using InputManager;

namespace Derp;

/// <summary>
/// Macro action that presses and releases the mouse button in EValue (the designer's MOUSEPRESS).
/// </summary>
public class MP : EActions
{
    public MP(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
        var button = (Mouse.MouseKeys)Enum.Parse(typeof(Mouse.MouseKeys), EValue, true);
        Mouse.ButtonDown(button);
        Thread.Sleep(5);
        Mouse.ButtonUp(button);
    }
}
