using PluginManager.ECORE;
using TorvoTra;
using TorvoTra.ECORE;
using TorvoTra.Models;
using TorvoTra.Services;
using Application = System.Windows.Application;

namespace Derp
{
    /// <summary>
    /// The loaded mode as the actions name it, pointed at what this program holds: the settings,
    /// the game plugin, the mode file writer and the command engine that DalteviaMain created.
    /// </summary>
    static class ActiveLoadedApp
    {
        public static ESettings Settings => DalteviaMain.Settings;

        public static GamePlugin ProfileSettings => DalteviaMain.Plugin;

        public static DataService ActiveFileOperations => DalteviaMain.Data;

        public static CmdEngine RevMacros => DalteviaMain.Engine;

        /// <summary>
        /// Mode paths are relative to the installed plugins folder.
        /// </summary>
        public static string ModeFolder => DalteviaMain.RootFolder;

        public static void ReadProfiles() => DalteviaMain.LoadCurrentProfile();

        public static void DisableProfile() => DalteviaMain.IsActive = false;

        public static void EnableProfile() => DalteviaMain.IsActive = true;

        public static void LoadMode(string modePath) => DalteviaMain.LoadGamePlugin(modePath);

        /// <summary>
        /// The engine, once created, takes the commands of the mode just loaded.
        /// </summary>
        public static void ReadMode()
        {
            if (DalteviaMain.Engine != null)
            {
                ReloadGrammars();
            }
        }

        /// <summary>
        /// As the hub does it: a listening engine is stopped and started afresh on the hub's
        /// thread, which created it, so that it takes the mode just loaded. Restarting
        /// recognition straight after stopping it throws while it is still stopping.
        /// </summary>
        private static void ReloadGrammars()
        {
            if (DalteviaMain.Engine.IsListening)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    DalteviaMain.StopEngine();
                    DalteviaMain.StartEngine();
                });
            }
        }
    }

    /// <summary>
    /// The loaded plugin and its mode file under the names the plugin actions use.
    /// </summary>
    class LoadedPlugin
    {
        public ESettings EGetPo => DalteviaMain.Settings;

        public LoadedPlugin AcAct => this;

        public string LastActiveMode => DalteviaMain.Plugin.LastActiveMode;

        public string ActivePluginName => DalteviaMain.Plugin.ActivePluginName;

        public string ActivePluginIcon => DalteviaMain.Plugin.ActivePluginIcon;

        public string ActiveModeName
        {
            get => DalteviaMain.Plugin.ActiveModeName;
            set => DalteviaMain.Plugin.ActiveModeName = value;
        }

        public string ActiveModeType => DalteviaMain.Plugin.ActiveModeType;

        public bool ActiveFirstLoaded => DalteviaMain.Plugin.ActiveFirstLoaded;

        public void SaveNewModeXml(GPDetail detail, string modePath) => DalteviaMain.Data.SaveNewModeXml(detail, modePath);

        public string NewMode() => AppPaths.CurrentProfileFile();

        /// <summary>
        /// Loads the plugin file as the active mode and hands its commands to the engine.
        /// </summary>
        public void RunThisPlugin(string pluginPath)
        {
            ActiveLoadedApp.LoadMode(pluginPath);
            ActiveLoadedApp.ReadMode();
        }

        /// <summary>
        /// This program has no screenshot panel: nothing to capture.
        /// </summary>
        public void VisualPtpScreenShot(bool show)
        {
        }
    }

    static class Program
    {
        public static readonly LoadedPlugin Form1 = new LoadedPlugin();

        public static LoadedPlugin Mac => Form1;
    }

    /// <summary>
    /// The panels around a plugin run: the active state of the engine and its keyboard hook.
    /// </summary>
    static class PanelsView
    {
        public static LoadedPlugin Ptp => Program.Form1;

        public static LoadedPlugin Ptpp => Program.Form1;

        public static void CloseAll() => ActiveLoadedApp.DisableProfile();

        public static void ShowAll() => ActiveLoadedApp.EnableProfile();

        public static void MakeKeyBoardHookActive() => DalteviaMain.StartEngine();
    }

    static class SetKeyLock
    {
        public static string VisualPtp() => nameof(VisualPtp);
    }

    static class Attributes
    {
        public static string ThisPluginXmlFolder => DalteviaMain.RootFolder;
    }

    static class DirectoryHelper
    {
        /// <summary>
        /// The file of the current mode.
        /// </summary>
        public static string GetCurrentDirectory() => AppPaths.CurrentProfileFile();
    }

    static class DynamicConstants
    {
        public const string RunAs = "runas";

        public const string OpenDropDownAction = "open";

        public static string KeyLockOn => Constants.FlagOn();
    }
}
