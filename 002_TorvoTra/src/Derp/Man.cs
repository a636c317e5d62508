/*
 * Moves the pointer from where it is by the x and y offsets parsed from EValue, so "15,-4" passes
 * 15 and -4 to Mouse.MoveRelative.
 */
using System;
using InputManager;

namespace Derp;

public class MAN : EActions
{
    public MAN(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
        // Parts after the second comma are ignored, and a value with no comma throws
        // IndexOutOfRangeException here, which ERun does not catch.
        var str1 = EValue.Split(',')[0];
        var str2 = EValue.Split(',')[1];

        var parseX = Convert.ToInt32(str1);
        var parseY = Convert.ToInt32(str2);

        Mouse.MoveRelative(parseX, parseY);
    }
}
