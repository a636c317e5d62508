/*
 * Saves the user's StickyKeys, ToggleKeys and FilterKeys settings on the first call, then either
 * writes those saved settings back or, for each feature that is currently off, clears its
 * hotkey-active and confirm-hotkey flags so the shortcut keystrokes cannot switch it on. All reads
 * and writes go through the user32 SystemParametersInfo function, using hand-sized structures. A
 * call with false followed by a call with true puts back the settings captured at the first call.
 */
using System.Windows;

namespace Utility
{
    class StartApp
    {
        /// <summary>
        /// Get and set action codes, one pair for each of the three accessibility features.
        /// </summary>
        private const uint SPI_GETFILTERKEYS = 0x0032;
        private const uint SPI_SETFILTERKEYS = 0x0033;
        private const uint SPI_GETTOGGLEKEYS = 0x0034;
        private const uint SPI_SETTOGGLEKEYS = 0x0035;
        private const uint SPI_GETSTICKYKEYS = 0x003A;
        private const uint SPI_SETSTICKYKEYS = 0x003B;

        /// <summary>
        /// Snapshot of the settings at the first call; ToggleKeys reuses the sticky structure
        /// because both have the same two-field layout.
        /// </summary>
        private static StickyStructure StickyDefault;
        private static StickyStructure ToggleDefault;
        private static FilterStructure FilterDefault;

        /// <summary>
        /// Flag bits: 1 marks the feature as on, 4 enables its hotkey, 8 asks for confirmation
        /// before the hotkey applies.
        /// </summary>
        private const uint SKF_STICKYKEYSON = 0x00000001;
        private const uint TKF_TOGGLEKEYSON = 0x00000001;
        private const uint SKF_CONFIRMHOTKEY = 0x00000008;
        private const uint SKF_HOTKEYACTIVE = 0x00000004;
        private const uint TKF_CONFIRMHOTKEY = 0x00000008;
        private const uint TKF_HOTKEYACTIVE = 0x00000004;
        private const uint FKF_CONFIRMHOTKEY = 0x00000008;
        private const uint FKF_HOTKEYACTIVE = 0x00000004;
        private const uint FKF_FILTERKEYSON = 0x00000001;

        /// <summary>
        /// Two overloads bind to the same native entry point and differ only in the structure
        /// passed by reference.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref StickyStructure tec, uint fWinIni);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref FilterStructure tec, uint fWinIni);

        public static void AllowAccessibilityShortcutKeys(bool bJoy)
        {
            // The snapshot is taken once per process, so later calls restore the settings found at
            // first use, not ones this method has changed.
            if (!isstickyCriteriaMet)
            {
                // cbSize must hold the structure size before the get calls fill in the rest.
                StickyDefault.cbSize = StickySize;
                ToggleDefault.cbSize = StickySize;
                FilterDefault.cbSize = FilterSize;
                // fWinIni is 0 throughout, so the changes are not written to the user profile.
                SystemParametersInfo(SPI_GETSTICKYKEYS, StickySize, ref StickyDefault, 0);//get the sticky status
                SystemParametersInfo(SPI_GETTOGGLEKEYS, StickySize, ref ToggleDefault, 0);//get the toggle status
                SystemParametersInfo(SPI_GETFILTERKEYS, FilterSize, ref FilterDefault, 0);//get the filter status
                isstickyCriteriaMet = true;
            }
            if (bJoy)
            {
                // Writes the saved snapshot back unchanged.
                SystemParametersInfo(SPI_SETSTICKYKEYS, StickySize, ref StickyDefault, 0);
                SystemParametersInfo(SPI_SETTOGGLEKEYS, StickySize, ref ToggleDefault, 0);
                SystemParametersInfo(SPI_SETFILTERKEYS, FilterSize, ref FilterDefault, 0);
            }
            else
            {
                // Copying the struct leaves the saved snapshot intact for a later restore.
                StickyStructure toggleOff = StickyDefault;
                // Only a feature that is off is changed; one the user has on keeps its hotkey. For
                // example, flags 0x7E have bit 1 clear, and clearing bits 4 and 8 leaves 0x72.
                if ((toggleOff.dwFlags & SKF_STICKYKEYSON) == 0)
                {
                    toggleOff.dwFlags &= ~(SKF_HOTKEYACTIVE);
                    toggleOff.dwFlags &= ~(SKF_CONFIRMHOTKEY);
                    SystemParametersInfo(SPI_SETSTICKYKEYS, StickySize, ref toggleOff, 0);
                }

                StickyStructure toggleOff2 = ToggleDefault;
                if ((toggleOff2.dwFlags & TKF_TOGGLEKEYSON) == 0)
                {
                    toggleOff2.dwFlags &= ~(TKF_HOTKEYACTIVE);
                    toggleOff2.dwFlags &= ~(TKF_CONFIRMHOTKEY);
                    SystemParametersInfo(SPI_SETTOGGLEKEYS, StickySize, ref toggleOff2, 0);
                }

                // FilterKeys is handled the same way; its timing fields are written back unchanged
                // from the snapshot.
                FilterStructure toggleOff3 = FilterDefault;
                if ((toggleOff3.dwFlags & FKF_FILTERKEYSON) == 0)
                {
                    toggleOff3.dwFlags &= ~(FKF_HOTKEYACTIVE);
                    toggleOff3.dwFlags &= ~(FKF_CONFIRMHOTKEY);
                    SystemParametersInfo(SPI_SETFILTERKEYS, FilterSize, ref toggleOff3, 0);
                }
            }
        }

        /// <summary>
        /// Records whether the snapshot has been taken.
        /// </summary>
        private static bool isstickyCriteriaMet = false;
        /// <summary>
        /// 8 bytes fits two 4-byte fields, and 24 bytes fits the six fields of the filter
        /// structure.
        /// </summary>
        private static uint StickySize = 8;
        private static uint FilterSize = 24;

        /// <summary>
        /// Sequential layout keeps the fields in declared order, matching the native structure they
        /// are passed as.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public struct StickyStructure
        {
            public uint cbSize;
            public uint dwFlags;
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public struct FilterStructure
        {
            public uint cbSize;
            public uint dwFlags;
            public uint iWaitMSec;
            public uint iDelayMSec;
            public uint iRepeatMSec;
            public uint iBounceMSec;
        }
    }
}
