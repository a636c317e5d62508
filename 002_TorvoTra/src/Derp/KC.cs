using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using InputManager;

namespace Derp;

/// <summary>
/// Macro action that presses a key with modifiers held, from EValue as the designer writes a
/// "Key Combo": shift, alt and ctrl key names, the key, and the waits before and after it in
/// milliseconds, for example "LShiftKey,LMenu,LControlKey,A,5,5". Empty modifier slots are skipped.
/// </summary>
public class KC : EActions
{
    public KC(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
        var parts = EValue.Split(',');
        var modifiers = parts.Take(3).Where(m => m != string.Empty).Select(m => (Keys)Enum.Parse(typeof(Keys), m)).ToList();

        // The modifiers go down first and come up last, in the same order.
        modifiers.ForEach(Keyboard.KeyDown);
        Thread.Sleep(Convert.ToInt32(parts[4]));
        Keyboard.KeyPress((Keys)Enum.Parse(typeof(Keys), parts[3]), 5);
        Thread.Sleep(Convert.ToInt32(parts[5]));
        modifiers.ForEach(Keyboard.KeyUp);
    }
}
