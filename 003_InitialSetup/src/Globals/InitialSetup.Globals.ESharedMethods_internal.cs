using System;
using System.Runtime.InteropServices;

namespace InitialSetup.Globals
{
    /// <summary>
    ///     Defines the native helpers used by the shared methods
    /// </summary>
    internal class NativeMethods
    {
        /// <summary>
        ///     SPI_GETFILTERKEYS
        /// </summary>
        private const uint SPI_GETFILTERKEYS = 0x0032;

        /// <summary>
        ///     SPI_SETFILTERKEYS
        /// </summary>
        private const uint SPI_SETFILTERKEYS = 0x0033;

        /// <summary>
        ///     SPI_GETTOGGLEKEYS
        /// </summary>
        private const uint SPI_GETTOGGLEKEYS = 0x0034;

        /// <summary>
        ///     SPI_SETTOGGLEKEYS
        /// </summary>
        private const uint SPI_SETTOGGLEKEYS = 0x0035;

        /// <summary>
        ///     SPI_GETSTICKYKEYS
        /// </summary>
        private const uint SPI_GETSTICKYKEYS = 0x003A;

        /// <summary>
        ///     SPI_SETSTICKYKEYS
        /// </summary>
        private const uint SPI_SETSTICKYKEYS = 0x003B;

        /// <summary>
        ///     SKF_STICKYKEYSON
        /// </summary>
        private const uint SKF_STICKYKEYSON = 0x00000001;

        /// <summary>
        ///     TKF_TOGGLEKEYSON
        /// </summary>
        private const uint TKF_TOGGLEKEYSON = 0x00000001;

        /// <summary>
        ///     SKF_CONFIRMHOTKEY
        /// </summary>
        private const uint SKF_CONFIRMHOTKEY = 0x00000008;

        /// <summary>
        ///     SKF_HOTKEYACTIVE
        /// </summary>
        private const uint SKF_HOTKEYACTIVE = 0x00000004;

        /// <summary>
        ///     TKF_CONFIRMHOTKEY
        /// </summary>
        private const uint TKF_CONFIRMHOTKEY = 0x00000008;

        /// <summary>
        ///     TKF_HOTKEYACTIVE
        /// </summary>
        private const uint TKF_HOTKEYACTIVE = 0x00000004;


        /// <summary>
        ///     FKF_CONFIRMHOTKEY
        /// </summary>
        private const uint FKF_CONFIRMHOTKEY = 0x00000008;


        /// <summary>
        ///     FKF_HOTKEYACTIVE
        /// </summary>
        private const uint FKF_HOTKEYACTIVE = 0x00000004;

        /// <summary>
        ///     FKF_FILTERKEYSON
        /// </summary>
        private const uint FKF_FILTERKEYSON = 0x00000001;

        /// <summary>
        ///     Find the window
        /// </summary>
        /// <param name="p0"></param>
        /// <param name="p1"></param>
        /// <returns></returns>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string p0, string p1);

        /// <summary>
        ///     Sets the foreground window
        /// </summary>
        /// <param name="p0"></param>
        /// <returns></returns>
        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern int SetForegroundWindow(IntPtr p0);

        /// <summary>
        ///     Gets the active window in the system
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
        public static extern IntPtr GetActiveWindow();

        /// <summary>
        ///     The system parameters info in WinAPI
        /// </summary>
        /// <param name="p0"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="p3"></param>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
        private static extern bool SystemParametersInfo(uint p0, uint p1,
            ref FilterKeys p2, uint p3);

        /// <summary>
        ///     The system parameters info in WinAPI
        /// </summary>
        /// <param name="p0"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="p3"></param>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
        private static extern bool SystemParametersInfo(uint p0, uint p1,
            ref ShortcutKeys p2, uint p3);

        /// <summary>
        ///     Suppresses the sticky, toggle and filter keys shortcuts, or restores the startup settings
        /// </summary>
        /// <param name="state">if set to <c>true</c> the startup settings are restored.</param>
        public static void ToggleAccessibilityShortcutKeys(bool state)
        {
            // The settings found on the first call are kept as the restore point; later calls
            // never read them again.
            if (!already)
            {
                // The Size field must hold the structure size, or SystemParametersInfo rejects the
                // call.
                stickyKeys.Size = shortcutKeysSize;
                toggleKeys.Size = shortcutKeysSize;
                filterKeys.Size = filterKeysSize;

                // Return values are ignored; on failure the stored copy keeps only the size, and
                // restoring would write zero flags.
                SystemParametersInfo(SPI_GETSTICKYKEYS, shortcutKeysSize, ref stickyKeys, 0);
                SystemParametersInfo(SPI_GETTOGGLEKEYS, shortcutKeysSize, ref toggleKeys, 0);
                SystemParametersInfo(SPI_GETFILTERKEYS, filterKeysSize, ref filterKeys, 0);

                already = true;
            }

            // True writes back the settings saved on the first call, undoing any suppression.
            if (state)
            {
                SystemParametersInfo(SPI_SETSTICKYKEYS, shortcutKeysSize, ref stickyKeys, 0);
                SystemParametersInfo(SPI_SETTOGGLEKEYS, shortcutKeysSize, ref toggleKeys, 0);
                SystemParametersInfo(SPI_SETFILTERKEYS, filterKeysSize, ref filterKeys, 0);

            }
            else
            {
                // Works on a copy, so the stored startup settings stay unchanged for a later
                // restore.
                var sticky = stickyKeys;
                // The hotkey is turned off only while the feature itself is off, so a user who
                // enabled it keeps it.
                if ((sticky.Flags & SKF_STICKYKEYSON) == 0)
                {
                    // Clearing both flags stops the shortcut from triggering and from asking for
                    // confirmation.
                    sticky.Flags &= ~SKF_HOTKEYACTIVE;
                    sticky.Flags &= ~SKF_CONFIRMHOTKEY;
                    SystemParametersInfo(SPI_SETSTICKYKEYS, shortcutKeysSize, ref sticky, 0);
                }

                var toggle = toggleKeys;
                if ((toggle.Flags & TKF_TOGGLEKEYSON) == 0)
                {
                    toggle.Flags &= ~TKF_HOTKEYACTIVE;
                    toggle.Flags &= ~TKF_CONFIRMHOTKEY;
                    SystemParametersInfo(SPI_SETTOGGLEKEYS, shortcutKeysSize, ref toggle, 0);
                }

                var filter = filterKeys;
                if ((filter.Flags & FKF_FILTERKEYSON) == 0)
                {
                    filter.Flags &= ~FKF_HOTKEYACTIVE;
                    filter.Flags &= ~FKF_CONFIRMHOTKEY;
                    SystemParametersInfo(SPI_SETFILTERKEYS, filterKeysSize, ref filter, 0);
                }
            }
        }

        /// <summary>
        ///     The sticky keys settings at startup
        /// </summary>
        private static ShortcutKeys stickyKeys;

        /// <summary>
        ///     The toggle keys settings at startup
        /// </summary>
        private static ShortcutKeys toggleKeys;

        /// <summary>
        ///     The filter keys settings at startup
        /// </summary>
        private static FilterKeys filterKeys;

        /// <summary>
        ///     Indicates if the startup settings have been stored
        /// </summary>
        private static bool already = false;

        /// <summary>
        ///     Size of the sticky and toggle keys structure
        /// </summary>
        private static uint shortcutKeysSize = 8;

        /// <summary>
        ///     Size of the filter keys structure
        /// </summary>
        private static uint filterKeysSize = 24;

        /// <summary>
        ///     Contains information about the filter keys settings
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct FilterKeys
        {
            /// <summary>
            /// Field order and types must match the native layout; reordering breaks the fixed size
            /// of 24.
            /// </summary>
            public uint Size;
            public uint Flags;
            public uint WaitMSec;
            public uint DelayMSec;
            public uint RepeatMSec;
            public uint BounceMSec;
        }

        /// <summary>
        ///     Contains information about the sticky or toggle keys settings
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct ShortcutKeys
        {
            /// <summary>
            /// Two uints in order: size first, then the flag bits tested above.
            /// </summary>
            public uint Size;

            public uint Flags;
        }
    }
}
