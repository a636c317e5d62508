// Stand-in for the InputManager library (keyboard and mouse simulation, global hooks; not served by any
// registry): mouse movement simulated through user32 SendInput.
namespace InputManager
{
    public static class Mouse
    {
        private const uint MOUSEEVENTF_MOVE = 0x0001;

        /// <summary>Moves the cursor by (x, y) from where it is.</summary>
        public static void MoveRelative(int x, int y)
        {
            var input = new INPUT { type = Native.INPUT_MOUSE };
            input.U.mi = new MOUSEINPUT { dx = x, dy = y, dwFlags = MOUSEEVENTF_MOVE };
            Native.Send(input);
        }
    }
}
