// Stand-in for the InputManager library (keyboard and mouse simulation, global hooks; not served by any
// registry): a global low-level mouse hook (user32 SetWindowsHookEx, WH_MOUSE_LL).
using System;

namespace InputManager
{
    public static class MouseHook
    {
        /// <summary>The mouse messages, named after WM_LBUTTONDOWN and its kin.</summary>
        public enum MouseEvents
        {
            MouseMove = 0x0200,
            LButtonDown = 0x0201,
            LButtonUp = 0x0202,
            RButtonDown = 0x0204,
            RButtonUp = 0x0205,
            MButtonDown = 0x0207,
            MButtonUp = 0x0208,
            MouseWheel = 0x020A,
            XButtonDown = 0x020B,
            XButtonUp = 0x020C,
        }

        public delegate void MouseEventHandler(MouseEvents mEvent);

        public static event MouseEventHandler MouseEvent;

        private const int WH_MOUSE_LL = 14;

        private static readonly Native.HookProc Proc = HookCallback;
        private static IntPtr hook = IntPtr.Zero;

        public static void InstallHook()
        {
            if (hook == IntPtr.Zero) hook = Native.Hook(WH_MOUSE_LL, Proc);
        }

        public static void UninstallHook()
        {
            if (hook != IntPtr.Zero) Native.UnhookWindowsHookEx(hook);
            hook = IntPtr.Zero;
        }

        private static IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0 && Enum.IsDefined(typeof(MouseEvents), wParam.ToInt32()))
                MouseEvent?.Invoke((MouseEvents)wParam.ToInt32());
            return Native.CallNextHookEx(hook, nCode, wParam, lParam);
        }
    }
}
