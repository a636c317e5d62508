/*
 * Wraps user32 calls for finding, reading and focusing windows, and for the Sticky Keys, Toggle
 * Keys and Filter Keys accessibility settings. On its first call, AllowAccessibilityShortcutKeys
 * reads all three settings into static fields. On that call and any later one, it either writes
 * those saved values back or writes copies with the keyboard shortcut bits cleared. The snapshot
 * is taken only once, so the first call has to come before this code changes any of these
 * settings.
 */
namespace DalteviaInterface
{
	internal class NativeMethods
	{
		/// <summary>
		/// Both imports use the same SystemParametersInfo entry point and differ only in the struct
		/// passed by reference, so each call marshals the layout its action code expects.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SystemParametersInfo")]
		private static extern bool SystemParametersInfo(uint action, uint param, ref NativeMethods.ShortcutKeyInfo info, uint winIni);

		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
		private static extern bool SystemParametersInfo(uint action, uint param, ref NativeMethods.FilterKeys info, uint winIni);

		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
		public static extern System.IntPtr GetActiveWindow();

		[System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "FindWindow")]
		public static extern System.IntPtr FindWindow(string className, string windowName);

		[System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
		public static extern int SetForegroundWindow(System.IntPtr hWnd);

		/// <summary>
		/// With allowKeys true, it writes the startup snapshot back unchanged, so a shortcut is on
		/// again only if it was on at startup. With false, it writes copies whose shortcut bits are
		/// cleared.
		/// </summary>
		public static void AllowAccessibilityShortcutKeys(bool allowKeys)
		{
			if (!startupSaved)
			{
				// cbSize is set before each GET call so that Windows knows how large a struct it
				// may fill.
				startupStickyKeys.cbSize = shortcutKeySize;
				startupToggleKeys.cbSize = shortcutKeySize;
				startupFilterKeys.cbSize = filterKeySize;
				// Codes 58, 52 and 50 read Sticky, Toggle and Filter Keys. Every call here passes
				// winIni 0, without the profile-update flag, so no change is written to the user
				// profile.
				NativeMethods.SystemParametersInfo(58u, shortcutKeySize, ref startupStickyKeys, 0u);
				NativeMethods.SystemParametersInfo(52u, shortcutKeySize, ref startupToggleKeys, 0u);
				NativeMethods.SystemParametersInfo(50u, filterKeySize, ref startupFilterKeys, 0u);
				startupSaved = true;
			}
			if (allowKeys)
			{
				NativeMethods.SystemParametersInfo(59u, shortcutKeySize, ref startupStickyKeys, 0u);
				NativeMethods.SystemParametersInfo(53u, shortcutKeySize, ref startupToggleKeys, 0u);
				NativeMethods.SystemParametersInfo(51u, filterKeySize, ref startupFilterKeys, 0u);
				return;
			}
			// This is a struct copy, so clearing bits below leaves the saved snapshot intact for a
			// later restore.
			var stickyKeys = startupStickyKeys;
			// Bit 1 is the feature itself. If it is already on, that setting is left exactly as it
			// is.
			if ((stickyKeys.dwFlags & 1u) == 0u)
			{
				// Masking with ~4 clears the hotkey-active bit and ~8 clears the confirm bit.
				// Flags 13 (1|4|8) are skipped above, while 12 becomes 8 and then 0.
				stickyKeys.dwFlags &= 4294967291u;
				stickyKeys.dwFlags &= 4294967287u;
				NativeMethods.SystemParametersInfo(59u, shortcutKeySize, ref stickyKeys, 0u);
			}
			var toggleKeys = startupToggleKeys;
			if ((toggleKeys.dwFlags & 1u) == 0u)
			{
				toggleKeys.dwFlags &= 4294967291u;
				toggleKeys.dwFlags &= 4294967287u;
				NativeMethods.SystemParametersInfo(53u, shortcutKeySize, ref toggleKeys, 0u);
			}
			var filterKeys = startupFilterKeys;
			if ((filterKeys.dwFlags & 1u) == 0u)
			{
				filterKeys.dwFlags &= 4294967291u;
				filterKeys.dwFlags &= 4294967287u;
				NativeMethods.SystemParametersInfo(51u, filterKeySize, ref filterKeys, 0u);
			}
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public struct ShortcutKeyInfo
		{
			public uint cbSize;

			public uint dwFlags;
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public struct FilterKeys
		{
			public uint cbSize;

			public uint dwFlags;

			public uint iWaitMSec;

			public uint iDelayMSec;

			public uint iRepeatMSec;

			public uint iBounceMSec;
		}

		private static bool startupSaved = false;

		/// <summary>
		/// 8 bytes: the two uint fields of ShortcutKeyInfo.
		/// </summary>
		private static uint shortcutKeySize = 8u;

		/// <summary>
		/// 24 bytes: the six uint fields of FilterKeys.
		/// </summary>
		private static uint filterKeySize = 24u;

		private static NativeMethods.ShortcutKeyInfo startupStickyKeys;

		private static NativeMethods.ShortcutKeyInfo startupToggleKeys;

		private static NativeMethods.FilterKeys startupFilterKeys;

		private const uint SPI_GETFILTERKEYS = 50u;

		private const uint SPI_SETFILTERKEYS = 51u;

		private const uint SPI_GETTOGGLEKEYS = 52u;

		private const uint SPI_SETTOGGLEKEYS = 53u;

		private const uint SPI_GETSTICKYKEYS = 58u;

		private const uint SPI_SETSTICKYKEYS = 59u;

		private const uint SKF_STICKYKEYSON = 1u;

		private const uint TKF_TOGGLEKEYSON = 1u;

		private const uint SKF_CONFIRMHOTKEY = 8u;

		private const uint SKF_HOTKEYACTIVE = 4u;

		private const uint TKF_CONFIRMHOTKEY = 8u;

		private const uint TKF_HOTKEYACTIVE = 4u;

		private const uint FKF_CONFIRMHOTKEY = 8u;

		private const uint FKF_HOTKEYACTIVE = 4u;

		private const uint FKF_FILTERKEYSON = 1u;
	}
}
