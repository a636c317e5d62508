// Stand-in for Squirrel (the installer and update host; not served by any registry): the one-call
// update and the shortcuts to the running program (Desktop and Start Menu, through the Windows Script
// Host shell).
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Squirrel
{
    public static class EasyModeMixin
    {
        /// <summary>
        /// Checks, downloads and applies, reporting each step as a third of the way: the last value
        /// reported is 99.
        /// </summary>
        public static async Task<ReleaseEntry> UpdateApp(this IUpdateManager This, Action<int> progress = null)
        {
            progress = progress ?? (_ => { });
            var updateInfo = await This.CheckForUpdate(false, x => progress(x / 3));
            await This.DownloadReleases(updateInfo.ReleasesToApply, x => progress(x / 3 + 33));
            await This.ApplyReleases(updateInfo, x => progress(x / 3 + 66));
            return updateInfo.ReleasesToApply.Count > 0 ? updateInfo.FutureReleaseEntry : null;
        }

        public static void CreateShortcutForThisExe(this IUpdateManager This)
        {
            string exe = ThisExe;
            foreach (string link in ShortcutPaths(exe))
            {
                Type shellType = Type.GetTypeFromProgID("WScript.Shell");
                if (shellType == null) return;
                object shell = Activator.CreateInstance(shellType);
                object shortcut = shellType.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell, new object[] { link });
                Type type = shortcut.GetType();
                type.InvokeMember("TargetPath", BindingFlags.SetProperty, null, shortcut, new object[] { exe });
                type.InvokeMember("WorkingDirectory", BindingFlags.SetProperty, null, shortcut, new object[] { Path.GetDirectoryName(exe) });
                type.InvokeMember("Save", BindingFlags.InvokeMethod, null, shortcut, null);
            }
        }

        public static void RemoveShortcutForThisExe(this IUpdateManager This)
        {
            foreach (string link in ShortcutPaths(ThisExe))
                if (File.Exists(link)) File.Delete(link);
        }

        private static string ThisExe => (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location;

        private static string[] ShortcutPaths(string exe)
        {
            string title = FileVersionInfo.GetVersionInfo(exe).ProductName;
            if (string.IsNullOrWhiteSpace(title)) title = Path.GetFileNameWithoutExtension(exe);
            return new[]
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), title + ".lnk"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), title + ".lnk"),
            };
        }
    }
}
