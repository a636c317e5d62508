/*
 * Saves and adjusts the Windows Sticky Keys, Toggle Keys and Filter Keys settings through user32's
 * SystemParametersInfo. The first call to ChangeSleepTimer snapshots the current settings into
 * static fields. Later calls either write that snapshot back, or clear the hotkey bits of each
 * feature that is off. The snapshot is taken once per process and never refreshed, so restoring
 * always returns to the state seen at that first call.
 */
using System.Runtime.InteropServices;

namespace NonStaticData
{
    internal class QuickSleep
    {
        /// <summary>
        /// Two overloads of the same entry point, one per struct shape, so each call marshals the
        /// matching struct by reference.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref SKEY
            pvParam, uint fWinIni);

        [DllImport("user32.dll")]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref FILTERKEY
            pvParam, uint fWinIni);

        private const uint SPI_GETFILTERKEYS = 50;
        private const uint SPI_SETFILTERKEYS = 51;
        private const uint SPI_GETTOGGLEKEYS = 52;
        private const uint SPI_SETTOGGLEKEYS = 53;
        private const uint SPI_GETSTICKYKEYS = 58;
        private const uint SPI_SETSTICKYKEYS = 59;

        private static SKEY StickyKeysInfo;
        private static SKEY ToggleKeysInfo;
        private static FILTERKEY FilterKeysInfo;

        private const uint SKF_STICKYKEYSON = 1;
        private const uint TKF_TOGGLEKEYSON = 1;
        private const uint SKF_CONFIRMHOTKEY = 8;
        private const uint SKF_HOTKEYACTIVE = 4;
        private const uint TKF_CONFIRMHOTKEY = 8;
        private const uint TKF_HOTKEYACTIVE = 4;
        private const uint FKF_CONFIRMHOTKEY = 8;
        private const uint FKF_HOTKEYACTIVE = 4;
        private const uint FKF_FILTERKEYSON = 1;

        /// <summary>
        /// These layouts must match the native structures. Two uints make 8 bytes and six make 24,
        /// which are the values held in SKeySize and FilterKeySize.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SKEY
        {
            public uint cbSize;
            public uint dwFlags;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct FILTERKEY
        {
            public uint cbSize;
            public uint dwFlags;
            public uint iWaitMSec;
            public uint iDelayMSec;
            public uint iRepeatMSec;
            public uint iBounceMSec;
        }

        /// <summary>
        /// Passing true writes the saved snapshot back unchanged. Passing false clears the
        /// hotkey-active and confirm-hotkey bits of any feature whose on bit is clear. Example:
        /// off-state flags of 14 (8 + 4 + 2) become 14 &amp; ~4 &amp; ~8 = 2.
        /// </summary>
        public static void ChangeSleepTimer(bool disableSleep)
        {
            if (!called)
            {
                // cbSize is set before each get call because the API reads it to learn the struct
                // size.
                StickyKeysInfo.cbSize = SKeySize;
                ToggleKeysInfo.cbSize = SKeySize;
                FilterKeysInfo.cbSize = FilterKeySize;
                SystemParametersInfo(SPI_GETSTICKYKEYS, SKeySize, ref StickyKeysInfo, 0);
                SystemParametersInfo(SPI_GETTOGGLEKEYS, SKeySize, ref ToggleKeysInfo, 0);
                SystemParametersInfo(SPI_GETFILTERKEYS, FilterKeySize, ref FilterKeysInfo, 0);
                called = true;
            }
            
            if (disableSleep == true)
            {
                // Passing 0 for fWinIni applies the change without saving it to the user profile.
                SystemParametersInfo(SPI_SETSTICKYKEYS, SKeySize, ref StickyKeysInfo, 0);
                SystemParametersInfo(SPI_SETTOGGLEKEYS, SKeySize, ref ToggleKeysInfo, 0);
                SystemParametersInfo(SPI_SETFILTERKEYS, FilterKeySize, ref FilterKeysInfo, 0);
            }

            else
            {
                // Works on a copy, so StickyKeysInfo stays intact for a later restore. A feature
                // that is already on is left untouched.
                SKEY stickyKeys = StickyKeysInfo;
                if ((stickyKeys.dwFlags & SKF_STICKYKEYSON) == 0)
                {
                    stickyKeys.dwFlags &= (~(SKF_HOTKEYACTIVE));
                    stickyKeys.dwFlags &= (~(SKF_CONFIRMHOTKEY));
                    SystemParametersInfo(SPI_SETSTICKYKEYS, SKeySize, ref stickyKeys, 0);
                }

                SKEY toggleKeys = ToggleKeysInfo;
                if ((toggleKeys.dwFlags & TKF_TOGGLEKEYSON) == 0)
                {
                    toggleKeys.dwFlags &= (~(TKF_HOTKEYACTIVE));
                    toggleKeys.dwFlags &= (~(TKF_CONFIRMHOTKEY));
                    SystemParametersInfo(SPI_SETTOGGLEKEYS, SKeySize, ref toggleKeys, 0);
                }

                FILTERKEY filterKeys = FilterKeysInfo;
                if ((filterKeys.dwFlags & FKF_FILTERKEYSON) == 0)
                {
                    filterKeys.dwFlags &= (~(FKF_HOTKEYACTIVE));
                    filterKeys.dwFlags &= (~(FKF_CONFIRMHOTKEY));
                    SystemParametersInfo(SPI_SETFILTERKEYS, FilterKeySize, ref filterKeys, 0);
                }
            }
        }
        
        /// <summary>
        /// This flag is static, so the single snapshot guard is shared by every caller in the
        /// process.
        /// </summary>
        private static bool called = false;
        private static uint SKeySize = 8;
        private static uint FilterKeySize = 24;
    }
}
