using System;
using System.Threading;
using TorvoTra.Models;

namespace Derp;

public class LLMM : EActions
{
    public LLMM(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
    /// Runs the active mode's plugin with panels hidden, then restores them and saves the mode; any
    /// exception is reported instead of propagating.
    /// </summary>
    public override void ERun()
    {
        try
        {
            // Panels close and the hook activates before the screenshot, so the capture runs with
            // the panels already closed.
            PanelsView.CloseAll();
            PanelsView.MakeKeyBoardHookActive();
            if (KeyLock == SetKeyLock.VisualPtp())
                PanelsView.Ptp.VisualPtpScreenShot(false);

            // Captured before the thread starts so the plugin receives the mode file as it was at
            // this point.
            var modePath = Program.Mac.LastActiveMode;
            Exception pluginError = null;
            var thread = new Thread(o => { try { PanelsView.Ptpp.RunThisPlugin(modePath); } catch (Exception e) { pluginError = e; } }) { IsBackground = false };
            // STA must be set before Start; it is what lets the plugin use UI components on this
            // worker thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join blocks until the plugin returns, so panels reappear and settings are saved only
            // after it finishes. What the plugin threw is thrown here, for the catch below.
            thread.Join();
            if (pluginError != null)
                throw pluginError;

            PanelsView.ShowAll();

            var eGetzDetail = new GPDetail(Program.Form1.AcAct.ActivePluginName,
                Program.Form1.AcAct.ActivePluginIcon,
                Program.Form1.AcAct.ActiveModeName, Program.Form1.AcAct.ActiveModeType, string.Empty,
                Program.Form1.AcAct.ActiveFirstLoaded);
            Program.Form1.AcAct.SaveNewModeXml(eGetzDetail, Program.Mac.NewMode());
        }
        catch (Exception e)
        {
            // The error report also runs on its own STA thread and is joined, so ERun returns only
            // once it completes.
            var thread = new Thread(o => { SetError.IOError(e.Message, EValue); }) { IsBackground = false };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
        }
    }
}
