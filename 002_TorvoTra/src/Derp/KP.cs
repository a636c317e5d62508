using System;
using System.Windows.Forms;
using InputManager;

namespace Derp;

/// <summary>
/// Macro action that presses and releases the key named by EValue, as the designer's "Press and
/// Release" writes it.
/// </summary>
public class KP : EActions
{
    public KP(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
        // EValue is a System.Windows.Forms.Keys name, for example "A" or "LShiftKey"; any other
        // text throws.
        Keyboard.KeyPress((Keys)Enum.Parse(typeof(Keys), EValue), 5);
    }
}
