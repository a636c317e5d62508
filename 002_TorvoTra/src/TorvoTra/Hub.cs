using System;
using TorvoTra;
using TorvoTra.ECORE;
using TorvoTra.Helpers;

namespace 룖
{
    /// <summary>
    /// The program's hub under the names the actions use: the command engine and error helper
    /// that DalteviaMain created, the stop flags of a running command (App.daCancel) and of its
    /// simultaneous commands (App.releaseCancel), and the folder of the plugin's mp3 files.
    /// </summary>
    static class 뤟
    {
        public static CmdEngine 룈룽 => DalteviaMain.Engine;

        public static ErrorHelper 룈뤁 => DalteviaMain.Errors;

        public static bool 룈뤯;

        public static bool 룈뤎;

        public static string 룈룘 => App.RevMp3Folder;
    }

    /// <summary>
    /// WindowTools under the names the actions use.
    /// </summary>
    static class 뤨
    {
        public static nint 룖() => WindowTools.GetTargetWindow();

        public static void 룖(nint window) => WindowTools.FocusWindow(window);
    }
}
