// Stand-in for the InputManager library (keyboard and mouse simulation, global hooks; not served by any
// registry): mouse movement, buttons and wheel simulated through user32 SendInput.
namespace InputManager
{
    public static class Mouse
    {
        private const uint MOUSEEVENTF_MOVE = 0x0001;
        private const uint MOUSEEVENTF_WHEEL = 0x0800;

        public enum MouseKeys { Left, Right, Middle }

        /// <summary>Moves the cursor by (x, y) from where it is.</summary>
        public static void MoveRelative(int x, int y)
        {
            var input = new INPUT { type = Native.INPUT_MOUSE };
            input.U.mi = new MOUSEINPUT { dx = x, dy = y, dwFlags = MOUSEEVENTF_MOVE };
            Native.Send(input);
        }

        // LEFTDOWN 0x02, RIGHTDOWN 0x08, MIDDLEDOWN 0x20; each button's up flag is twice its down flag.
        public static void ButtonDown(MouseKeys button) => Send(0x02u << (2 * (int)button), 0);

        public static void ButtonUp(MouseKeys button) => Send(0x04u << (2 * (int)button), 0);

        /// <summary>Turns the wheel by amount (120 a notch): positive away from the user, negative toward.</summary>
        public static void Scroll(int amount) => Send(MOUSEEVENTF_WHEEL, unchecked((uint)amount));

        private static void Send(uint flags, uint data)
        {
            var input = new INPUT { type = Native.INPUT_MOUSE };
            input.U.mi = new MOUSEINPUT { mouseData = data, dwFlags = flags };
            Native.Send(input);
        }
    }
}
