using System;
using System.Runtime.InteropServices;

namespace TorvoTra
{
    /// <summary>
    /// The window that simulated keys go to, and whether the program is exiting.
    /// </summary>
    static class WindowTools
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        public static bool IsExiting { get; private set; }

        public static void SetExitState(bool exiting) => IsExiting = exiting;

        public static IntPtr GetTargetWindow() => GetForegroundWindow();

        public static void FocusWindow(IntPtr window) => SetForegroundWindow(window);
    }
}
