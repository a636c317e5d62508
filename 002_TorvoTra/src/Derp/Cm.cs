/*
 * Runs a plugin file from the plugin XML folder as one action, with the panels hidden while it
 * runs. ERun may switch the active mode from Flag1, saves settings, closes panels and arms the
 * keyboard hook. It then runs the plugin on a foreground STA thread and waits for it. Afterwards
 * it shows the panels and writes the active plugin details into a new mode XML. An exception from
 * these steps is reported through SetError on its own STA thread.
 */
using System;
using System.IO;
using System.Threading;
using TorvoTra.Models;

namespace Derp;

public class CM : EActions
{
    public CM(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
            // EValue is taken as a file name relative to the plugin XML folder, so "a.xml" becomes
            // that folder plus "a.xml".
            var fPath = Path.Combine(Attributes.ThisPluginXmlFolder, EValue);

            // An empty Flag1 leaves the current mode name as it is.
            if (Flag1 != string.Empty) Program.Mac.ActiveModeName = Flag1;
            Program.Form1.EGetPo.LastActiveMode = Program.Form1.AcAct.LastActiveMode;
            Program.Form1.EGetPo.SaveESettings();
            PanelsView.CloseAll();
            PanelsView.MakeKeyBoardHookActive();
            if (KeyLock == SetKeyLock.VisualPtp())
                PanelsView.Ptp.VisualPtpScreenShot(false);

            var thread = new Thread(o => { PanelsView.Ptpp.RunThisPlugin(fPath); }) { IsBackground = false };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join blocks ERun until the plugin returns, so ShowAll and the mode save run only
            // after it finishes.
            thread.Join();

            PanelsView.ShowAll();

            var eGetzDetail = new GPDetail(Program.Form1.AcAct.ActivePluginName,
                Program.Form1.AcAct.ActivePluginIcon,
                Program.Form1.AcAct.ActiveModeName, Program.Form1.AcAct.ActiveModeType, string.Empty,
                Program.Form1.AcAct.ActiveFirstLoaded);
            Program.Form1.AcAct.SaveNewModeXml(eGetzDetail, Program.Mac.NewMode());
        }
        catch (Exception e)
        {
            var thread = new Thread(o => { SetError.IOError(e.Message, EValue); }) { IsBackground = false };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
        }
    }
}
