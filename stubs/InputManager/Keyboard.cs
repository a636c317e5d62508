// Stand-in for the InputManager library (keyboard and mouse simulation, global hooks; not served by any
// registry): key presses simulated through user32 SendInput.
using System.Threading;
using System.Windows.Forms;

namespace InputManager
{
    public static class Keyboard
    {
        private const uint KEYEVENTF_EXTENDEDKEY = 0x0001;
        private const uint KEYEVENTF_KEYUP = 0x0002;

        public static void KeyDown(Keys key) => Send(key, 0);

        public static void KeyUp(Keys key) => Send(key, KEYEVENTF_KEYUP);

        /// <summary>Presses the key, holds it for holdDelay milliseconds and releases it.</summary>
        public static void KeyPress(Keys key, int holdDelay)
        {
            KeyDown(key);
            Thread.Sleep(holdDelay);
            KeyUp(key);
        }

        private static void Send(Keys key, uint flags)
        {
            ushort vk = (ushort)(key & Keys.KeyCode);
            if (IsExtended(key & Keys.KeyCode)) flags |= KEYEVENTF_EXTENDEDKEY;
            var input = new INPUT { type = Native.INPUT_KEYBOARD };
            input.U.ki = new KEYBDINPUT { wVk = vk, wScan = (ushort)Native.MapVirtualKey(vk, 0), dwFlags = flags };
            Native.Send(input);
        }

        private static bool IsExtended(Keys key)
        {
            switch (key)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                case Keys.Insert: case Keys.Delete: case Keys.Home: case Keys.End:
                case Keys.PageUp: case Keys.PageDown: case Keys.NumLock: case Keys.Divide:
                case Keys.RControlKey: case Keys.RMenu: case Keys.LWin: case Keys.RWin:
                case Keys.Apps: case Keys.PrintScreen:
                    return true;
                default:
                    return false;
            }
        }
    }
}
