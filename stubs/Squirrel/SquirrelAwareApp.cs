// Stand-in for Squirrel (the installer and update host; not served by any registry): the hooks that the
// installer triggers by starting the program with --squirrel-install, --squirrel-updated,
// --squirrel-obsolete or --squirrel-uninstall <version> (run the action, then exit) or with
// --squirrel-firstrun (run the action and go on).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Squirrel
{
    public static class SquirrelAwareApp
    {
        public static void HandleEvents(Action<Version> onInitialInstall = null, Action<Version> onAppUpdate = null,
            Action<Version> onAppObsoleted = null, Action<Version> onAppUninstall = null, Action onFirstRun = null,
            string[] arguments = null)
        {
            string[] args = arguments ?? Environment.GetCommandLineArgs().Skip(1).ToArray();
            if (args.Length == 0) return;
            if (args[0] == "--squirrel-firstrun")
            {
                onFirstRun?.Invoke();
                return;
            }
            var hooks = new Dictionary<string, Action<Version>>
            {
                { "--squirrel-install", onInitialInstall },
                { "--squirrel-updated", onAppUpdate },
                { "--squirrel-obsolete", onAppObsoleted },
                { "--squirrel-uninstall", onAppUninstall },
            };
            if (args.Length != 2 || !hooks.ContainsKey(args[0])) return;
            Version version = SemanticVersion.Parse(args[1]).Version;
            try
            {
                hooks[args[0]]?.Invoke(version);
                Environment.Exit(0);
            }
            catch (Exception)
            {
                Environment.Exit(-1);
            }
        }
    }
}
