// Stand-in for the InputManager library (keyboard and mouse simulation, global hooks; not served by any
// registry): a global low-level keyboard hook (user32 SetWindowsHookEx, WH_KEYBOARD_LL).
using System;
using System.Runtime.InteropServices;

namespace InputManager
{
    public static class KeyboardHook
    {
        public delegate void KeyDownEventHandler(int vkCode);
        public delegate void KeyUpEventHandler(int vkCode);

        public static event KeyDownEventHandler KeyDown;
        public static event KeyUpEventHandler KeyUp;

        private const int WH_KEYBOARD_LL = 13;
        private const int WM_KEYDOWN = 0x0100, WM_KEYUP = 0x0101, WM_SYSKEYDOWN = 0x0104, WM_SYSKEYUP = 0x0105;

        private static readonly Native.HookProc Proc = HookCallback;
        private static IntPtr hook = IntPtr.Zero;

        public static void InstallHook()
        {
            if (hook == IntPtr.Zero) hook = Native.Hook(WH_KEYBOARD_LL, Proc);
        }

        public static void UninstallHook()
        {
            if (hook != IntPtr.Zero) Native.UnhookWindowsHookEx(hook);
            hook = IntPtr.Zero;
        }

        private static IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                // KBDLLHOOKSTRUCT starts with the virtual-key code.
                int vk = Marshal.ReadInt32(lParam);
                int msg = wParam.ToInt32();
                if (msg == WM_KEYDOWN || msg == WM_SYSKEYDOWN) KeyDown?.Invoke(vk);
                else if (msg == WM_KEYUP || msg == WM_SYSKEYUP) KeyUp?.Invoke(vk);
            }
            return Native.CallNextHookEx(hook, nCode, wParam, lParam);
        }
    }
}
